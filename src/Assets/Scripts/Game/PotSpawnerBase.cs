/*
 * Base for components that create a pot at an x position.
 */
using UnityEngine;

namespace Assets.Scripts.Game
{
    abstract class PotSpawnerBase : MonoBehaviour
    {
        public abstract Pot SpawnNewPot(float xPos);
    }
}
