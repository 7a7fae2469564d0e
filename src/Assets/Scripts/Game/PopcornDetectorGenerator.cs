using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Builds a row of popcorn detectors for its pot: Count copies of DetectorPrefab side by side,
    /// centred on this transform and spread across Width (in this transform's local units), each
    /// as wide as its share of the row. The detectors become children of this transform, so they
    /// move and scale with the part of the pot that holds it.
    /// </summary>
    public class PopcornDetectorGenerator : MonoBehaviour
    {
        public PopcornDetector DetectorPrefab;
        public int Count = 3;
        public float Width = 1f;

        public IEnumerable<PopcornDetector> GenerateDetectors()
        {
            var detectors = new List<PopcornDetector>(Count);
            var detectorWidth = Width / Count;
            for (int i = 0; i < Count; i++)
            {
                var detector = Instantiate(DetectorPrefab);
                detector.transform.SetParent(transform, false);
                // With Width 3 and Count 3 the centres are at -1, 0 and 1.
                detector.transform.localPosition = new Vector3(-Width / 2 + detectorWidth * (i + 0.5f), 0, 0);
                var area = detector.GetComponent<BoxCollider2D>();
                area.size = new Vector2(detectorWidth, area.size.y);
                detectors.Add(detector);
            }
            return detectors;
        }
    }
}
