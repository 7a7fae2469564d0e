/*
 * Animates a gas flame image with its sound: TurnOn grows the flame in vertically and then keeps
 * it wobbling, and TurnOff shrinks, fades and silences it. Only the grow-in and wobble tweens are
 * tracked, in one field, so either call can kill whichever of those is running before starting its
 * own animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SkinPrizeUtils
{
    class Flame : MonoBehaviour
    {
        public float FlameWobbleMinScale = 0.9f;
        public float FlameWobbleDuration = 0.05f;

        public float FlameTurnOnDuration = 0.3f;

        public AudioSource GasAudioSource;

        public Image GasImage;

        // The grow-in until it completes, then the wobble.
        private Tween _flameWobbleTween;

        public void Awake()
        {
            // Starts fully transparent, so the flame stays invisible until TurnOn.
            GasImage.color = new Color(1f, 1f, 1f, 0f);
        }

        public void TurnOn()
        {
            if (_flameWobbleTween != null && _flameWobbleTween.IsActive())
            {
                _flameWobbleTween.Kill();
            }

            GasImage.gameObject.SetActive(true);
            GasImage.color = new Color(1, 1, 1);
            // A Y scale of 0 collapses the flame, so the elastic grow-in starts from nothing.
            GasImage.transform.localScale = new Vector3(1, 0f, 1);
            _flameWobbleTween = GasImage.transform.DOScaleY(1, FlameTurnOnDuration).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                // SetLoops(-1) repeats without end, so the wobble runs until the next TurnOn or
                // TurnOff kills it.
                _flameWobbleTween = GasImage.transform.DOScaleY(FlameWobbleMinScale, FlameWobbleDuration).SetEase(Ease.InOutQuad).SetLoops(-1);
            });
            GasAudioSource.volume = 1f;
            GasAudioSource.Play();
        }

        public void TurnOff()
        {
            if (_flameWobbleTween != null && _flameWobbleTween.IsActive())
            {
                _flameWobbleTween.Kill();
                // Restores full height so the shrink below starts from 1 and not from wherever the
                // wobble stopped, for example 0.9.
                GasImage.transform.localScale = Vector3.one;
            }

            GasImage.transform.DOScaleY(0, FlameTurnOnDuration).SetEase(Ease.InBack);
            // With the default 0.3 s duration, the alpha reaches 0 after 0.24 s, slightly before
            // the shrink and the volume fade end.
            DOTween.ToAlpha(() => GasImage.color, value => GasImage.color = value, 0, FlameTurnOnDuration * 0.8f).SetEase(Ease.InQuad);
            DOTween.To(() => GasAudioSource.volume, value => GasAudioSource.volume = value, 0, FlameTurnOnDuration).SetEase(Ease.InOutQuad).OnComplete(()=> GasAudioSource.Stop());
        }
    }
}
