/*
 * Base set of per-skin assets: prefabs for popcorn, background and ambience player, a camera
 * color, and lists of sound clips. Instance getters return Instantiate of the matching prefab.
 * Audio getters return one clip drawn at random from the matching list. SetScore records the
 * score, which subclasses read in GetPopcornInstance to vary what they spawn.
 */
using System.Collections.Generic;
using Assets.Scripts.AmbiencePlayerUtils;
using Assets.Scripts.Game;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts.SkinUtils
{
    internal class SkinAssets : MonoBehaviour
    {
        public Popcorn PopcornPrefab;
        public BoxCollider2D BackgroundPrefab;

        /// <summary>
        /// Default camera color, given as 0–255 channel values (148, 194, 207) divided by 255.
        /// </summary>
        public Color CameraColor = new Color(148 / 255F, 194 / 255F, 207 / 255F);

        public List<AudioClip> PerfectAudioClips;
        public List<AudioClip> PointAudioClips;
        public List<AudioClip> MistakeAudioClips;
        public List<AudioClip> GameOverAudioClips;
        public List<AudioClip> IntroAudioClips;
        public List<AudioClip> LastPointAudioClips;
        public AudioClip ClockAudioClip;

        public AmbiencePlayerBase AmbiencePlayerPrefab;

        /// <summary>
        /// Set only through SetScore; subclasses read it to decide when to re-roll their popcorn
        /// choice.
        /// </summary>
        protected int CurrentScore { get; private set; }

        public AmbiencePlayerBase GetAmbiencePlayer()
        {
            return Instantiate(AmbiencePlayerPrefab);
        }

        /// <summary>
        /// Virtual so subclasses can react to score changes. Overrides must keep setting
        /// CurrentScore, since the popcorn getters depend on it.
        /// </summary>
        public virtual void SetScore(int currentScore)
        {
            CurrentScore = currentScore;
        }

        public BoxCollider2D GetBackgroundInstance()
        {
            return Instantiate(BackgroundPrefab);
        }

        public virtual Popcorn GetPopcornInstance()
        {
            return Instantiate(PopcornPrefab);
        }

        public AudioClip GetPerfectAudioClip()
        {
            // A single clip is returned directly. Larger lists use a random index from 0 to
            // Count−1. This getter has no guard for a null or empty list.
            return PerfectAudioClips.Count == 1 ? PerfectAudioClips[0] : PerfectAudioClips[Random.Range(0, PerfectAudioClips.Count)];
        }

        public AudioClip GetPointAudioClip()
        {
            return PointAudioClips.Count == 1 ? PointAudioClips[0] : PointAudioClips[Random.Range(0, PointAudioClips.Count)];
        }

        public AudioClip GetLastPointAudioClip()
        {
            // Falls back to a point clip when no last-point clips are configured.
            if (LastPointAudioClips == null || LastPointAudioClips.Count == 0)
                return GetPointAudioClip();

            return LastPointAudioClips.Count == 1 ? LastPointAudioClips[0] : LastPointAudioClips[Random.Range(0, LastPointAudioClips.Count)];
        }

        public AudioClip GetMistakeAudioClip()
        {
            return MistakeAudioClips.Count == 1 ? MistakeAudioClips[0] : MistakeAudioClips[Random.Range(0, MistakeAudioClips.Count)];
        }

        public AudioClip GetGameOverAudioClip()
        {
            return GameOverAudioClips.Count == 1 ? GameOverAudioClips[0] : GameOverAudioClips[Random.Range(0, GameOverAudioClips.Count)];
        }

        /// <summary>
        /// Returns null for a null or empty list, so callers must handle a null clip.
        /// </summary>
        public AudioClip GetIntroAudioClip()
        {
            // Uninitialized.
            if (IntroAudioClips == null)
                return null;

            var count = IntroAudioClips.Count;

            // Empty.
            if (count == 0)
                return null;

            // Single.
            if (count == 1)
                return IntroAudioClips[0];

            // Many.
            return IntroAudioClips[Random.Range(0, count)];
        }
    }
}
