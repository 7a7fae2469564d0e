using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Sits on the table and reports what lands on it: popcorn (tagged Kernel) through
    /// SpilledPopcornDetected and pot covers (tagged PotCover) through PotCoverDetected. It works
    /// as a solid collider or as a trigger. Objects that were untagged when the game moved to the
    /// next pot are not reported.
    /// </summary>
    internal class SpillDetector : MonoBehaviour
    {
        public event EventHandler<SpillDetectionEventArgs> SpilledPopcornDetected;
        public event EventHandler<SpillDetectionEventArgs> PotCoverDetected;

        public void OnCollisionEnter2D(Collision2D coll)
        {
            Detect(coll.gameObject);
        }

        public void OnTriggerEnter2D(Collider2D other)
        {
            Detect(other.gameObject);
        }

        private void Detect(GameObject obj)
        {
            if (obj.CompareTag("Kernel"))
            {
                if (SpilledPopcornDetected != null)
                {
                    SpilledPopcornDetected(this, new SpillDetectionEventArgs(obj));
                }
            }
            else if (obj.CompareTag("PotCover"))
            {
                if (PotCoverDetected != null)
                {
                    PotCoverDetected(this, new SpillDetectionEventArgs(obj));
                }
            }
        }
    }
}
