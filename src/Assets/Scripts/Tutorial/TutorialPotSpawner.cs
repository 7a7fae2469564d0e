/*
 * Spawns the tutorial pot prefab at the given x with zero y and no rotation, then has GameHelper
 * size and place it from the inspector's maximum height, height and scale values.
 */
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.Tutorial
{
    class TutorialPotSpawner : MonoBehaviour
    {
        public Pot TutorialPot;
        public float PotHeight = 5;
        [Range(0, 1)]
        public float PotScaler = 0.5f;
        public float MaxPotHeight = 8.4f;

        public Pot SpawnNewPot(float xPos)
        {
            var pot = Instantiate(TutorialPot, new Vector3(xPos, 0), Quaternion.identity);

            GameHelper.SetupPotSizeAndPosition(pot, MaxPotHeight, PotHeight, PotScaler);

            return pot;
        }
    }
}
