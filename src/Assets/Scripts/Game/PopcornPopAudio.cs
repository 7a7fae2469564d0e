/*
 * Plays a random clip from a pack whenever its popcorn pops. Pops that come within PlayInterval of
 * the last played sound stay silent.
 */
using System;
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.Game
{
    class PopcornPopAudio : MonoBehaviour
    {
        public AudioClipPack PopAudioPack;
        public Popcorn Popcorn;
        public AudioSource AudioSource;
        public float PlayInterval = 0.05f;
        /// <summary>
        /// Static, so the interval is shared by every popcorn: one pop's sound mutes all pops in
        /// the following PlayInterval.
        /// </summary>
        private static float _lastPlayTime;

        public void Awake()
        {
            Popcorn.Popped += PopcornOnPopped;
        }

        private void PopcornOnPopped(object sender, EventArgs eventArgs)
        {
            if (Time.time - _lastPlayTime >= PlayInterval)
            {
                AudioClip clip;
                if (PopAudioPack.AudioClips.Count == 1)
                {
                    clip = PopAudioPack.AudioClips[0];
                }
                else
                {
                    clip = PopAudioPack.AudioClips[Random.Range(0, PopAudioPack.AudioClips.Count)];
                }
                _lastPlayTime = Time.time;

                AudioSource.clip = clip;
                AudioSource.Play();
            }
        }
    }
}
