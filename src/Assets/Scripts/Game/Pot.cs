/*
 * Holds a pot's collision parts and sizing. Awake gathers the pot covers and the child colliders
 * tagged SpawnRegion, and picks a touch region if none is set. Initialize applies the scale and
 * SizeScaler and builds the list of popcorn detectors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Game
{
    public class Pot : MonoBehaviour
    {
        public string ID;
        public Transform SpawnPoint;
        public Collider2D TouchSpawnRegion;
        [Range(0, 1)]
        public float MinScaleMultiplier = 0.5f;
        public List<PopcornDetectorGenerator> PopcornDetectorGenerators;
        public bool IsGiantPopcornAllowed = true;

        /// <summary>
        /// Set by Initialize; PopcornManager allows giant kernels only at 0.8 or more.
        /// </summary>
        public float SizeScaler { get; private set; }
        public BoxCollider2D Bounds { get; private set; }
        public List<PotCover> PotCovers { get; private set; }
        public List<PopcornDetector> PopcornDetectors { get; private set; }
        public List<Collider2D> SpawnRegions { get; private set; }

        public void Awake()
        {
            Bounds = GetComponent<BoxCollider2D>();
            PotCovers = GetComponentsInChildren<PotCover>().ToList();
            // The search includes the pot itself, but only colliders tagged SpawnRegion are kept.
            var posAreas = GetComponentsInChildren<Collider2D>().ToList();
            SpawnRegions = new List<Collider2D>(3);
            foreach (var posArea in posAreas)
            {
                if (posArea.gameObject.CompareTag("SpawnRegion"))
                {
                    SpawnRegions.Add(posArea);
                }
            }
            // When no touch region is assigned, the first spawn region that contains the spawn
            // point is used; if none contains it, the field stays null.
            if (TouchSpawnRegion == null)
            {
                foreach (var spawnRegion in SpawnRegions)
                {
                    if (spawnRegion.OverlapPoint(SpawnPoint.position))
                    {
                        TouchSpawnRegion = spawnRegion;
                        break;
                    }
                }
            }
        }

        public void Initialize(Vector3 localScale, float sizeScaler)
        {
            SizeScaler = sizeScaler;
            transform.localScale = localScale;
            // The first call generates detectors. Later calls do not generate again; they re-read
            // PopcornDetector components under the pot.
            if (PopcornDetectors == null)
            {
                PopcornDetectors = new List<PopcornDetector>(10);
                foreach (var popcornDetectorGenerator in PopcornDetectorGenerators)
                {
                    PopcornDetectors.AddRange(popcornDetectorGenerator.GenerateDetectors());
                }
            }
            else
            {
                PopcornDetectors = GetComponentsInChildren<PopcornDetector>().ToList();
            }
        }
    }
}
