/*
 * Animates a stove flame on and off, tweening its height, sprite alpha and sound together. Each
 * call does nothing if the flame is already in that state, and each settles the other's running
 * tweens before starting its own.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class GasFire : MonoBehaviour
  {
    public float ActivationDuration = 0.3f;

    public AudioSource AudioSource;
    public SpriteRenderer SpriteRenderer;

    private Tween _volumeTween;
    private Tween _scaleTween;
    private Tween _alphaTween;
    private float _defaultVolume;
    private Vector3 _defaultScale;
    private bool _isOn;

    public void Awake()
    {
      // The flame starts invisible; the inspector volume and scale are kept as the full-on values.
      SpriteRenderer.color = new Color(1, 1, 1, 0);
      _defaultVolume = AudioSource.volume;
      _defaultScale = transform.localScale;
    }

    public void TurnOn()
    {
      if (_isOn)
      {
        return;
      }
      _isOn = true;

      // Killed tweens leave values mid-way, so volume, height and alpha are set below; the volume
      // needs restoring because TurnOff faded it to 0.
      if (_volumeTween != null && _volumeTween.IsActive())
      {
        _volumeTween.Kill();
      }

      if (_scaleTween != null && _scaleTween.IsActive())
      {
        _scaleTween.Kill();
      }

      if (_alphaTween != null && _alphaTween.IsActive())
      {
        _alphaTween.Kill();
      }

      AudioSource.volume = _defaultVolume;
      AudioSource.Stop();

      transform.localScale = new Vector3(_defaultScale.x, 0, _defaultScale.z);
      SpriteRenderer.color = new Color(1, 1, 1, 0);

      _scaleTween = transform.DOScaleY(_defaultScale.y, ActivationDuration).SetEase(Ease.OutElastic);
      // The fade takes 80% of the grow time: 0.24 s with the default 0.3 s.
      _alphaTween = DOTween.ToAlpha(() => SpriteRenderer.color, value => SpriteRenderer.color = value, 1,
                                    _scaleTween.Duration()*0.8f).SetEase(Ease.OutQuad);
      AudioSource.Play();
    }

    public void TurnOff()
    {
      if (!_isOn)
      {
        return;
      }

      _isOn = false;

      // Completing jumps a running turn-on to its end, so the fade-out starts from full height and
      // opacity.
      if (_volumeTween != null && _volumeTween.IsActive())
      {
        _volumeTween.Complete();
      }

      if (_scaleTween != null && _scaleTween.IsActive())
      {
        _scaleTween.Complete();
      }

      if (_alphaTween != null && _alphaTween.IsActive())
      {
        _alphaTween.Complete();
      }

      _scaleTween = transform.DOScaleY(0, ActivationDuration).SetEase(Ease.InBack);
      _alphaTween = DOTween.ToAlpha(() => SpriteRenderer.color, value => SpriteRenderer.color = value, 0,
                                    _scaleTween.Duration()*0.8f).SetEase(Ease.OutSine);
      _volumeTween = DOTween.To(() => AudioSource.volume, value => AudioSource.volume = value, 0, ActivationDuration).SetEase(Ease.OutCubic).OnComplete(AudioSource.Stop);
    }
  }
}
