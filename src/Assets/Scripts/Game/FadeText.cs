/*
 * Fades a UI Text label in over 0.3 seconds whenever its content is set, and can fade it out again
 * after it has stayed visible for a given time. Each call starts from a fully transparent label.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    class FadeText : MonoBehaviour
    {
        private Text _text;
        
        private Sequence _alphaTweenSequence;
        
        public void Awake()
        {
            _text = GetComponent<Text>();
        }
        
        public void SetText(string text, float visiblePeriod = 0)
        {
            _text.text = text;
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 0.0f);
            // Any running fade is killed first, so a quick second call can't leave an old fade-out
            // hiding the new text.
            if (_alphaTweenSequence != null && _alphaTweenSequence.IsActive())
            {
                _alphaTweenSequence.Kill();
            }

            // An empty string leaves the label transparent, which hides it.
            if (text != String.Empty)
            {
                _alphaTweenSequence = DOTween.Sequence();
                _alphaTweenSequence.Insert(0, DOTween.ToAlpha(() => _text.color,
                    value => _text.color = value, 1f, 0.3f).SetEase(Ease.InOutQuad));
                // With the default visiblePeriod of 0 the text stays visible. Otherwise, for
                // example with 2, it waits 2 seconds after the fade-in and then fades out over 1
                // second.
                if (visiblePeriod > 0)
                {
                    _alphaTweenSequence.Append(DOTween.ToAlpha(() => _text.color,
                        value => _text.color = value, 0f, 1f).SetDelay(visiblePeriod).SetEase(Ease.InOutQuad));
                }
            }
        }
    }
}
