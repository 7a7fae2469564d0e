/*
 * Plays an ambient loop from start, then, once the score reaches MusicStartScore, cross-fades into
 * a random music clip over SwitchDuration seconds. When that clip's length elapses or the game
 * ends, ambience is brought back. One shared tween field holds whichever fade is running, and each
 * new fade kills the old one first.
 */
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.GameOver;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.AmbiencePlayerUtils
{
    class ScoreAmbiencePlayer : AmbiencePlayerBase
    {
        public List<AudioClip> MusicAudioClips;
        public AudioClip AmbientAudioClip;

        public int SwitchDuration = 20;
        public int MusicStartScore;

        public AudioSource AmbientAudioSource;
        public AudioSource MusicAudioSource;

        private GameManager _gameManager;
        private Tween _soundTween;

        public void Start()
        {
            AmbientAudioSource.clip = AmbientAudioClip;
            AmbientAudioSource.Play();

            // Without a GameManager in the scene, no handlers are hooked and only the ambient loop
            // plays.
            _gameManager = FindObjectOfType<GameManager>();
            if (_gameManager != null)
            {
                _gameManager.ScoreManager.ScoreChanged += OnScoreCounterChanged;
                _gameManager.GameOver += GameManagerOnGameOver;
            }
        }

        private void GameManagerOnGameOver(object sender, GameOverEventArgs gameOverEventArgs)
        {
            if (_soundTween != null && _soundTween.IsActive())
            {
                _soundTween.Kill();
            }

            MusicAudioSource.Stop();

            // If the game was stopped rather than ended another way, ambience is not restored
            // after the music stops.
            if (gameOverEventArgs.GameResult.GameOverReason != GameOverReason.GameStopped)
            {
                ActivateAmbience();
            }
        }

        private void OnScoreCounterChanged(object sender, ValueChangedEventArgs args)
        {
            if (args.NewValue >= MusicStartScore)
            {
                // Unsubscribing at once makes the switch to music happen only the first time the
                // threshold is met.
                _gameManager.ScoreManager.ScoreChanged -= OnScoreCounterChanged;

                MusicAudioSource.clip = MusicAudioClips[Random.Range(0, MusicAudioClips.Count)];
                MusicAudioSource.volume = 0;
                MusicAudioSource.Play();

                // After the clip's length has passed, ambience fades back in without waiting for
                // any other event.
                Invoker.InvokeDelayed(ActivateAmbience, MusicAudioSource.clip.length);

                if (_soundTween != null && _soundTween.IsActive())
                {
                    _soundTween.Kill();
                }

                // Music goes from 0 to 1 over SwitchDuration seconds while ambient mirrors it as 1
                // - value, so music at 0.25 leaves ambient at 0.75.
                _soundTween = DOTween.To(() => MusicAudioSource.volume,
                        value =>
                        {
                            MusicAudioSource.volume = value;
                            AmbientAudioSource.volume = 1 - value;
                        }, 1, SwitchDuration)
                    .SetEase(Ease.InOutQuad)
                    .OnComplete(() => AmbientAudioSource.Stop());
            }
        }

        private void ActivateAmbience()
        {
            if (_soundTween != null && _soundTween.IsActive())
            {
                _soundTween.Kill();
            }

            if (AmbientAudioSource.volume < 1)
            {
                // Fade time scales with the missing volume: from 0.4, it takes (1 - 0.4) * 5 = 3
                // seconds to reach full.
                _soundTween = DOTween.To(() => AmbientAudioSource.volume,
                        value => AmbientAudioSource.volume = value, 1, (1 - AmbientAudioSource.volume) * 5)
                    .SetEase(Ease.InOutQuad);
            }

            // The cross-fade's completion stops the ambient source, so it has to be restarted
            // here.
            if (!AmbientAudioSource.isPlaying)
            {
                AmbientAudioSource.Play();
            }
        }
    }
}
