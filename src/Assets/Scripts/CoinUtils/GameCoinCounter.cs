/*
 * Shows the saved coin total plus the coins ScoreManager has counted in the current game,
 * recomputed on every CoinsChanged event. Each change plays a DOTween pulse that scales up and
 * back. An increase brightens the CanvasGroup to full alpha and fades it back to FadedAlpha after
 * a 3 s delay, while no change or a decrease snaps straight to faded. A running pulse or fade is
 * completed before a new one starts, so animations never stack.
 */
using System.Globalization;
using DG.Tweening;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CoinUtils
{
    /// <summary>
    /// Relies on ScoreManager, shows how many coins the player has,
    /// including those earned in the current game play.
    /// The number get's animated when it changes.
    /// </summary>
    internal class GameCoinCounter : MonoBehaviour
    {
        public Text CoinsText;
        public Image CoinImage;
        public CanvasGroup CanvasGroup;
        public ScoreManager ScoreManager;

        private int _currentCoins;

        private Tween _fadeTween;
        private Sequence _scaleTweenSequence;

        [Range(0, 1f)]
        public float FadedAlpha = 0.5f;
        public float ScaleUp = 1.3f;
        public float ScaleUpDuration = 0.6f;

        public void Awake()
        {
            // ScoreManager must be assigned before Awake. Because _currentCoins starts at 0, any
            // positive total counts as an increase here, so the alpha assignment at the end of
            // Awake forces the dim starting look.
            SetCoins(PlayerManager.Instance.CachedPlayerDataCopy.Coins + ScoreManager.Coins);
            ScoreManager.CoinsChanged += (sender, args) =>
            {
                SetCoins(PlayerManager.Instance.CachedPlayerDataCopy.Coins + ScoreManager.Coins);

                if (_scaleTweenSequence != null && _scaleTweenSequence.IsActive())
                {
                    _scaleTweenSequence.Complete();
                }

                // Resets scale so each pulse starts from 1 whether or not a previous sequence
                // existed.
                transform.localScale = Vector3.one;

                _scaleTweenSequence = DOTween.Sequence();
                // With ScaleUp 1.3 and ScaleUpDuration 0.6, the counter grows to 1.3 in 0.6 s and
                // shrinks back in another 0.6 s; z stays 1.
                _scaleTweenSequence.Append(transform.DOScale(new Vector3(ScaleUp, ScaleUp, 1), ScaleUpDuration).SetEase(Ease.OutQuad));
                _scaleTweenSequence.Append(transform.DOScale(Vector3.one, ScaleUpDuration).SetEase(Ease.InOutQuad));
            };

            CanvasGroup.alpha = FadedAlpha;
        }

        private void SetCoins(int value)
        {
            int previousCoinsValue = _currentCoins;
            _currentCoins = value;

            if (_fadeTween != null && _fadeTween.IsActive())
            {
                // Completing jumps the old fade to its end alpha, so the new state below is not
                // overwritten by a stale tween.
                _fadeTween.Complete();
            }

            if (_currentCoins <= previousCoinsValue)
            {
                CanvasGroup.alpha = FadedAlpha;
                CoinsText.text = _currentCoins.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                CanvasGroup.alpha = 1;
                CoinsText.text = _currentCoins.ToString(CultureInfo.InvariantCulture);

                // Fades from the current alpha, normally 1, to FadedAlpha over one second after a
                // 3 s delay.
                _fadeTween = DOTween.To(() => 
                    CanvasGroup.alpha,
                    newValue => { CanvasGroup.alpha = newValue; },
                    FadedAlpha, 1f)
                    .SetEase(Ease.InOutQuad)
                    .SetDelay(3);
            }
        }
    }
}
