/*
 * Shows a short on-screen text message with an animation and an optional sound. Each call stops
 * any running animation, sets the text, and builds a DOTween sequence: a fade-in and scale to 1
 * over 0.1s, a hold, a 1s fade-out starting at 1.6s, and then the text is hidden. Subtle messages
 * start at 0.8 scale in SubtleColor, while Prominent messages start at 3x scale in ProminentColor.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    class GameMessage : MonoBehaviour
    {
        public Text Text;
        public Color ProminentColor;
        public Color SubtleColor;
        public AudioSource AudioSource;
        private Sequence _textSequence;

        public void Awake()
        {
            // Replaces any AudioSource set in the inspector with the one on this GameObject.
            AudioSource = GetComponent<AudioSource>();
            Text.gameObject.SetActive(false);
        }

        public void ShowMsg(string msg, GameMessageType gameMessageType, AudioClip audioClip)
        {
            if (_textSequence != null && _textSequence.IsActive())
            {
                // Kill(false) does not complete the old sequence, so its OnComplete never runs and
                // cannot hide the new message.
                _textSequence.Kill(false);
            }
            Text.gameObject.SetActive(true);
            Text.text = msg;
    
            switch (gameMessageType)
            {
                case GameMessageType.Subtle: 
                    // The colour's alpha starts at 0, so the fade-in begins from invisible.
                    this.Text.color = new Color(this.SubtleColor.r, this.SubtleColor.g, this.SubtleColor.b, 0f);

                this.Text.transform.localScale = new Vector3(0.8f,0.8f,1f);

                    this._textSequence = DOTween.Sequence();
                    this._textSequence.Insert(0f,
                        DOTween.ToAlpha(() => this.Text.color, delegate (Color value){ this.Text.color = value;}, 1f, 0.1f).SetEase(Ease.OutQuad));
                    this._textSequence.Insert(0f,
                        this.Text.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad));
                    // The whole timeline lasts 2.6s: visible at 0.1s and fully faded by 2.6s.
                    this._textSequence.Insert(1.6f,
                        DOTween.ToAlpha(() => this.Text.color, delegate (Color value) { this.Text.color = value; }, 0f, 1f).SetEase(Ease.OutQuad));
                    this._textSequence.OnComplete(() => Text.gameObject.SetActive(false));
                break;
            case GameMessageType.Prominent:
                this.Text.color = new Color(this.ProminentColor.r, this.ProminentColor.g, this.ProminentColor.b, 0f);

                    this.Text.transform.localScale = new Vector3(3,3,1f);

                this._textSequence = DOTween.Sequence();
                this._textSequence.Insert(0f,
                    DOTween.ToAlpha(() => this.Text.color, delegate (Color value) { this.Text.color = value; }, 1f, 0.1f).SetEase(Ease.OutQuad));
                this._textSequence.Insert(0f,
                    this.Text.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad));
                this._textSequence.Insert(1.6f,
                    DOTween.ToAlpha(() => this.Text.color, delegate (Color value) { this.Text.color = value; }, 0f, 1f).SetEase(Ease.OutQuad));
                this._textSequence.OnComplete(() => Text.gameObject.SetActive(false));
                break;
            default:
                // An unknown type throws after the text has already been shown and set.
                throw new ArgumentOutOfRangeException("gameMessageType");
            }

            // Passing a null clip gives a silent message.
            if (audioClip != null)
            {
                AudioSource.clip = audioClip;
                AudioSource.Play();
            }
        }
    }
}
