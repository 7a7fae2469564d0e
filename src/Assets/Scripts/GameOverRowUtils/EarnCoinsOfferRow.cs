/*
 * Offers extra coins for watching a video ad. Awake shows the row only if an ad is ready at that
 * moment, and the row's button plays the ad. A finished view adds the reward, swaps the button and
 * info text for a reward message, pulses the row and plays a coin sound.
 */
using System;
using Assets.Scripts.Ads;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverRowUtils
{
    class EarnCoinsOfferRow : OfferRow
    {
        public Text RewardText;

        /// <summary>
        /// Scale factor reached at the peak of the reward pulse.
        /// </summary>
        public float RowScaleUp = 1.12f;

        public float RowPulseDuration = 0.15f;

        public AudioSource CoinsAudioSource;

        public void Awake()
        {
            if (VideoAdsManager.Instance.IsAdReady())
            {
                RewardText.gameObject.SetActive(false);
                gameObject.SetActive(true);
                OfferButton.Button.onClick.AddListener(() =>
                {
                    Click.Instance.Play();
                    VideoAdsManager.Instance.ShowAd(result =>
                    {
                        // Coins are granted only for a Finished result; any other result leaves
                        // the row unchanged, so the offer can be tried again.
                        if (result == VideoWatchResult.Finished)
                        {
                            PlayerManager.Instance.AddCoins(GlobalConstants.VideoAdRewardCoins);

                            InfoText.gameObject.SetActive(false);
                            OfferButton.gameObject.SetActive(false);
                            RewardText.gameObject.SetActive(true);
                            
                            RewardText.text = String.Format("{0} coins added!", GlobalConstants.VideoAdRewardCoins);
                            
                            // The background jumps to white and eases back to its original color
                            // while the row scales up, both over RowPulseDuration. The row then
                            // scales back to 1, so the pulse lasts 0.3 seconds with the defaults.
                            var baseColor = Background.color;
                            Background.color = Color.white;
                            var sequence = DOTween.Sequence();
                            sequence.Insert(0f, transform.DOScale(new Vector3(RowScaleUp, RowScaleUp, 1f), RowPulseDuration).SetEase(Ease.OutQuad));
                            sequence.Insert(0f, DOTween.To(() => Background.color, value => Background.color = value, baseColor, RowPulseDuration).SetEase(Ease.OutQuad));
                            sequence.Append(transform.DOScale(Vector3.one, RowPulseDuration).SetEase(Ease.InOutQuad));

                            CoinsAudioSource.Play();
                            
                        }
                    });
                });
            }
            else
            {
                gameObject.SetActive(false);
            }
        }        
    }
}
