using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A popcorn that left a detector's area, and the detector it left.
    /// </summary>
    public class PopcornDetectorEventArgs : EventArgs
    {
        public PopcornDetectorEventArgs(GameObject popcorn, PopcornDetector popcornDetector)
        {
            Popcorn = popcorn;
            PopcornDetector = popcornDetector;
        }

        public GameObject Popcorn { get; private set; }
        public PopcornDetector PopcornDetector { get; private set; }
    }
}
