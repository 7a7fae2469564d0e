using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A stove under a pot. Its gas fire is lit while the kernels pop; a BoxCollider2D on it or
    /// its children marks the area where a touch may start pouring (see
    /// PopcornManager.SetTouchDetectionArea).
    /// </summary>
    internal class Stove : MonoBehaviour
    {
        public GasFire GasFire;
    }
}
