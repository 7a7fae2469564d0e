/*
 * Records where each cover of the active pot sits, taken each time the active pot changes. Each
 * record pairs the pot, the cover and the cover's world position at that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    public class PotCoverOriginalPosition
    {
        public PotCoverOriginalPosition(Pot pot, PotCover potCover, Vector3 originalPosition)
        {
            Pot = pot;
            PotCover = potCover;
            OriginalPosition = originalPosition;
        }

        public Pot Pot { get; private set; }
        public PotCover PotCover { get; private set; }
        public Vector3 OriginalPosition { get; private set; }
    }

    class PotCoverPosTracker : MonoBehaviour
    {
        public ActivePotManager ActivePotManager;
        /// <summary>
        /// Replaced entirely on each change of pot, so it only ever describes the current pot.
        /// </summary>
        public List<PotCoverOriginalPosition> PotCoversOriginalPosition { get; private set; }

        public void Awake()
        {
            PotCoversOriginalPosition = new List<PotCoverOriginalPosition>(3);
            ActivePotManager.ActivePotChanged += ActivePotManagerOnActivePotChanged;
        }

        private void ActivePotManagerOnActivePotChanged(object sender, EventArgs eventArgs)
        {
            PotCoversOriginalPosition.Clear();
            foreach (var potCover in ActivePotManager.Pot.PotCovers)
            {
                // World position, read when the change event fires.
                PotCoversOriginalPosition.Add(new PotCoverOriginalPosition(ActivePotManager.Pot, potCover, potCover.transform.position));

            }
        }
    }
}
