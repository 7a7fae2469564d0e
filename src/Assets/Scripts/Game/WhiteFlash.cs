using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A full-screen white image that flashes on and fades out. The object is active only during
    /// the flash.
    /// </summary>
    internal class WhiteFlash : MonoBehaviour
    {
        public Image Image;
        public float FlashDuration = 0.5f;
        public Ease FlashEase = Ease.OutQuad;

        private Tween _fadeTween;

        public void Flash()
        {
            if (_fadeTween != null && _fadeTween.IsActive())
            {
                _fadeTween.Kill();
            }

            gameObject.SetActive(true);
            Image.color = Color.white;
            _fadeTween = Image.DOFade(0, FlashDuration).SetEase(FlashEase).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
