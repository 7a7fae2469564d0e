using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A trigger area of a pot that must hold popcorn. It keeps track of the popcorn (objects
    /// tagged Kernel) inside it at all times. While verification is on, popcorn that stays inside
    /// for VerificationDuration completes the verification, and popcorn leaving the area is
    /// reported through PopcornLeftDetector.
    /// </summary>
    public class PopcornDetector : MonoBehaviour
    {
        public PopcornDetectorVisualizer Visualizer;
        /// <summary>
        /// Seconds the area must hold popcorn without a break; corn flying through does not count.
        /// </summary>
        public float VerificationDuration = 0.5f;

        private readonly List<GameObject> _popcornsInside = new List<GameObject>(10);
        private bool _isVerificationEnabled;
        private float _verifiedTime;

        public event EventHandler VerificationCompleted;
        public event EventHandler<PopcornDetectorEventArgs> PopcornLeftDetector;

        public bool IsVerificationSuccessful { get; private set; }

        public bool IsVerificationEnabled
        {
            get
            {
                return _isVerificationEnabled;
            }
            set
            {
                // Switching verification on starts a fresh check; switching it off keeps the
                // outcome so it can still be read.
                if (value && !_isVerificationEnabled)
                {
                    IsVerificationSuccessful = false;
                    _verifiedTime = 0f;
                }
                _isVerificationEnabled = value;
            }
        }

        public void Update()
        {
            if (!_isVerificationEnabled || IsVerificationSuccessful)
            {
                return;
            }

            // Destroyed popcorn, and popcorn untagged when the game moved on, no longer counts.
            _popcornsInside.RemoveAll(popcorn => popcorn == null || !popcorn.CompareTag("Kernel"));
            if (_popcornsInside.Count == 0)
            {
                _verifiedTime = 0f;
                return;
            }

            _verifiedTime += Time.deltaTime;
            if (_verifiedTime >= VerificationDuration)
            {
                IsVerificationSuccessful = true;
                Visualizer.SetPopcornIsDetected();

                if (VerificationCompleted != null)
                {
                    VerificationCompleted(this, EventArgs.Empty);
                }
            }
        }

        public void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.CompareTag("Kernel") && !_popcornsInside.Contains(other.gameObject))
            {
                _popcornsInside.Add(other.gameObject);
            }
        }

        public void OnTriggerExit2D(Collider2D other)
        {
            if (!_popcornsInside.Remove(other.gameObject))
            {
                return;
            }

            if (_isVerificationEnabled && PopcornLeftDetector != null)
            {
                PopcornLeftDetector(this, new PopcornDetectorEventArgs(other.gameObject, this));
            }
        }
    }
}
