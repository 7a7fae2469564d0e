using System;
using System.Linq;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    /// <summary>
    /// Holds the assets of the skin in play. It starts with the player's active skin (the default
    /// when none is saved), and ActivateSkin swaps in another one mid-game; the game reads clips,
    /// popcorn and ambience through ActiveInstantiator. The skin in play follows the score.
    /// </summary>
    internal class SkinAssetsManager : MonoBehaviour
    {
        /// <summary>
        /// Prefab of the skin used when no saved active skin matches a skin of the directory.
        /// </summary>
        public SkinAssetsInstantiator DefaultInstantiator;

        public ScoreManager ScoreManager;

        public SkinAssetsInstantiator ActiveInstantiator { get; private set; }

        public void Awake()
        {
            // Matched ignoring case, as CheckpointManager matches the skin it unlocks.
            string activeSkinID = PlayerManager.Instance.CachedPlayerDataCopy.ActiveSkinID;
            Skin activeSkin = SkinsDirectory.Instance.Skins.Entries.FirstOrDefault(
                skin => skin.ID.Equals(activeSkinID, StringComparison.InvariantCultureIgnoreCase));
            ActivateSkin(activeSkin != null ? activeSkin.AssetsInstantiator : DefaultInstantiator);
            ScoreManager.ScoreChanged += (sender, args) => ActiveInstantiator.PopcornSpawner.SetScore(ScoreManager.Score);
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
            ActiveInstantiator.PopcornSpawner.SetScore(ScoreManager.Score);
        }
    }
}
