/*
 * Offers a revive for watching a video ad, while a countdown runs that the player can let expire
 * or shorten. Start sometimes shows a teaser with the next locked skin and the points left to
 * reach it. Update closes as failed when the timer runs out. Every path ends in Close, which
 * raises OnClosed with the ad result and destroys the object.
 */
using System;
using System.Linq;
using Assets.Scripts.Ads;
using Assets.Scripts.AmbiencePlayerUtils;
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointReviveUtils
{
    using UnityEngine;

    internal class CheckpointReviveScreen : MonoBehaviour
    {
        public ReviveTimer Timer;
        public Button ReviveButton;
        public Image SmallPopcornImage;
        public Text TextField;
        public Button SkipButton;
        /// <summary>
        /// Seconds each skip-button click takes off the timer.
        /// </summary>
        public float SkipAhead = 0.6f;

        private CheckpointGameManager _gameManager;

        public void Start()
        {
            _gameManager = FindObjectOfType<CheckpointGameManager>();
            var nextUnlock = _gameManager.CheckpointManager.LockedCheckpointSkins.FirstOrDefault(skin => skin.CheckpointIndex ==
                    _gameManager.CheckpointManager.CurrentCheckpointIndex + 1);

            // The teaser appears on about half of openings, since Random.Range with int bounds
            // excludes the upper bound and returns 0 or 1.
            if (_gameManager != null && nextUnlock != null && Random.Range(0, 2) == 0)
            {
                Skin nextSkin =
                        SkinsDirectory.Instance.Skins.Entries.First(
                            skin => skin.ID.Equals(nextUnlock.SkinID, StringComparison.InvariantCulture));
                if (nextSkin != null)
                {
                    SmallPopcornImage.sprite = nextSkin.Preview;
                    // Shows the points still needed, which is the next checkpoint's score minus
                    // the current score: 50 needed with 38 scored shows 12 to go.
                    TextField.text = string.Format("{0} to go!",
                        GameHelper.ConvertCheckpointIndexToScore(_gameManager.CheckpointManager.CurrentCheckpointIndex + 1) - _gameManager.ScoreManager.Score);
                }
            }

            ReviveButton.onClick.AddListener(OnReviveButtonClicked);
            SkipButton.onClick.AddListener(() =>
            {
                Timer.TimeLeft = Mathf.Max(0, Timer.TimeLeft - SkipAhead);
            });
        }

        public void Update()
        {
            // ReviveTimer clamps at 0, so the 0.05 tolerance catches a running timer once it runs
            // out. A hidden or paused timer, as during an ad, never closes the screen here.
            if (Timer.gameObject.activeSelf && !Timer.IsPaused && Math.Abs(Timer.TimeLeft) < 0.05f)
            {
                Close(VideoWatchResult.Failed);
            }
        }

        private void OnReviveButtonClicked()
        {
            // Removed first, so repeated taps cannot start a second ad or close twice.
            ReviveButton.onClick.RemoveListener(OnReviveButtonClicked);
            if (VideoAdsManager.Instance.IsAdReady())
            {
                Timer.IsPaused = true;
                Timer.gameObject.SetActive(false);
                Click.Instance.Play();
                AmbiencePlayerBase ambiencePlayer = FindObjectOfType<AmbiencePlayerBase>();
                if (ambiencePlayer != null)
                {
                    ambiencePlayer.StopAllSounds();
                }

                // Ambience is stopped for the ad and restarted when it returns, whatever the
                // result.
                VideoAdsManager.Instance.ShowAd(result =>
                {
                    if (ambiencePlayer != null)
                    {
                        ambiencePlayer.Play();
                    }

                    Close(result);
                });
            }
            else if (Helper.IsOnEditor())
            {
                // In the editor with no ad ready, the revive counts as finished, so the flow can
                // be tried without ads.
                Close(VideoWatchResult.Finished);
            }
            else
            {
                Close(VideoWatchResult.Failed);
            }
        }

        public event EventHandler<ReviveAdEventArgs> OnClosed;

        private void Close(VideoWatchResult watchResult)
        {
            if (gameObject != null)
            {
                if (OnClosed != null)
                {
                    OnClosed(this, new ReviveAdEventArgs(watchResult));
                }
                Destroy(gameObject);
            }
        }

    }

    class ReviveAdEventArgs : EventArgs
    {
        public ReviveAdEventArgs(VideoWatchResult videoWatchResult)
        {
            VideoWatchResult = videoWatchResult;
        }

        public VideoWatchResult VideoWatchResult { get; private set; }
    }
}
