using System;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    /// <summary>
    /// One entry of the skin list: its ID, the name shown to the player, a preview sprite and the
    /// prefab that brings the skin's assets into a game.
    /// </summary>
    [Serializable]
    internal class Skin
    {
        public string ID;
        public string Name;
        public Sprite Preview;

        /// <summary>
        /// Prefab handed to SkinAssetsManager.ActivateSkin when the skin becomes the active one.
        /// </summary>
        public SkinAssetsInstantiator AssetsInstantiator;
    }
}
