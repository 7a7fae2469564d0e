using UnityEngine;

namespace Assets.Scripts.AmbiencePlayerUtils
{
    /// <summary>
    /// Plays a skin's background audio on the AudioSource beside it: the ambience from the start,
    /// the game-over clip once the game ends. Each skin's SkinAssets names its ambience player
    /// prefab.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    internal class AmbiencePlayerBase : MonoBehaviour
    {
        public AudioClip AmbienceAudioClip;
        public AudioClip GameOverAudioClip;

        private AudioSource _audioSource;

        public void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public void Start()
        {
            _audioSource.clip = AmbienceAudioClip;
            Play();
        }

        /// <summary>
        /// Plays the current clip from its start, so after StopAllSounds it resumes whatever
        /// was playing: the ambience during a game, the game-over clip after it.
        /// </summary>
        public void Play()
        {
            _audioSource.Play();
        }

        public void PlayGameOver()
        {
            StopAllSounds();
            _audioSource.clip = GameOverAudioClip;
            Play();
        }

        /// <summary>
        /// Stops every AudioSource of the player, its children's included.
        /// </summary>
        public void StopAllSounds()
        {
            foreach (var audioSource in GetComponentsInChildren<AudioSource>())
            {
                audioSource.Stop();
            }
        }
    }
}
