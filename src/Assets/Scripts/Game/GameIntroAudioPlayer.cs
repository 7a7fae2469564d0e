/*
 * Plays one randomly chosen intro clip from the active skin when the scene starts, and plays
 * nothing if the pick returns null.
 */
using Assets.Scripts.Common;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class GameIntroAudioPlayer : MonoBehaviour
    {
        public AudioSource AudioSource;

        public SkinAssetsManager SkinAssetsManager;

        public void Start()
        {
            var introClip = SkinAssetsManager.ActiveInstantiator.IntroAudioClips.PickRandomValue();

            if (introClip != null)
            {
                AudioSource.clip = introClip;
                AudioSource.Play();
            }
        }
    }
}
