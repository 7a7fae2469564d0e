using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Holds the pot currently being filled. Setting a different pot raises ActivePotChanged, so
    /// listeners such as PotCoverPosTracker can read the new pot's covers.
    /// </summary>
    internal class ActivePotManager : MonoBehaviour
    {
        private Pot _pot;

        public event EventHandler ActivePotChanged;

        public Pot Pot
        {
            get
            {
                return _pot;
            }
            set
            {
                if (_pot != value)
                {
                    _pot = value;

                    if (ActivePotChanged != null)
                    {
                        ActivePotChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
