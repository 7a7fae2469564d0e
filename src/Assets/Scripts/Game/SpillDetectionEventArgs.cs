using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// The object a spill detector caught.
    /// </summary>
    public class SpillDetectionEventArgs : EventArgs
    {
        public SpillDetectionEventArgs(GameObject obj)
        {
            Obj = obj;
        }

        public GameObject Obj { get; private set; }
    }
}
