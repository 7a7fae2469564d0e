using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    /// <summary>
    /// Holds the assets of the skin in play. It starts with the default skin, and ActivateSkin
    /// swaps in another one mid-game; the game reads clips, popcorn and ambience through
    /// ActiveInstantiator.
    /// </summary>
    internal class SkinAssetsManager : MonoBehaviour
    {
        /// <summary>
        /// Prefab of the skin used until ActivateSkin is called.
        /// </summary>
        public SkinAssetsInstantiator DefaultInstantiator;

        public SkinAssetsInstantiator ActiveInstantiator { get; private set; }

        public void Awake()
        {
            ActivateSkin(DefaultInstantiator);
        }

        /// <summary>
        /// The previous skin's objects, its ambience player included, are destroyed with it.
        /// </summary>
        public void ActivateSkin(SkinAssetsInstantiator assetsInstantiator)
        {
            if (ActiveInstantiator != null)
            {
                Destroy(ActiveInstantiator.gameObject);
            }

            ActiveInstantiator = Instantiate(assetsInstantiator);
            ActiveInstantiator.transform.SetParent(transform, false);
        }
    }
}
