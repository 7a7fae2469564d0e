using System.Collections.Generic;
using Assets.Scripts.AmbiencePlayerUtils;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    /// <summary>
    /// Brings one skin's assets into the game: a copy of its SkinAssets spawns the popcorn, and the
    /// AmbiencePlayerInstantiator below it creates the ambience player. Everything it creates is
    /// parented under it, so destroying it removes the whole skin.
    /// </summary>
    internal class SkinAssetsInstantiator : MonoBehaviour
    {
        public SkinAssets SkinAssets;
        public AmbiencePlayerInstantiator AmbiencePlayerInstantiator;

        /// <summary>
        /// The copy of SkinAssets made in Awake; it keeps the per-game state of skins whose popcorn
        /// varies.
        /// </summary>
        public SkinAssets PopcornSpawner { get; private set; }

        /// <summary>
        /// Null until the AmbiencePlayerInstantiator has started.
        /// </summary>
        public AmbiencePlayerBase AmbiencePlayer
        {
            get { return AmbiencePlayerInstantiator.AmbiencePlayer; }
        }

        public List<AudioClip> GameOverAudioClips
        {
            get { return SkinAssets.GameOverAudioClips; }
        }

        public List<AudioClip> IntroAudioClips
        {
            get { return SkinAssets.IntroAudioClips; }
        }

        public AudioClip ClockAudioClip
        {
            get { return SkinAssets.ClockAudioClip; }
        }

        public void Awake()
        {
            PopcornSpawner = Instantiate(SkinAssets);
            PopcornSpawner.transform.SetParent(transform, false);
        }
    }
}
