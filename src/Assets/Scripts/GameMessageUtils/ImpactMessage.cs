/*
 * Plays a text message animated with DOTween. The text fades in and scales to full size over 0.1
 * seconds, holds, then starts a one-second fade-out at 1.6 seconds, so the sequence lasts about
 * 2.6 seconds. When it finishes, the object deactivates itself and sets IsCompleted, which a queue
 * manager can poll. The two styles differ only in colour and starting scale: Subtle grows from
 * 0.8, Prominent shrinks from 3.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameMessageUtils
{
	public class ImpactMessage : GameMessageBase
	{
		/// <summary>
		/// Read only in Start, so changing it after the animation begins has no effect.
		/// </summary>
		public ImpactMessageStyle Style = ImpactMessageStyle.Prominent;

		public Text Text;

		public Color ProminentColor;

		public Color SubtleColor;

		public AudioSource AudioSource;

		private Sequence _textSequence;

		public override bool IsCompleted { get; protected set; }

		public void Awake()
		{
			// Replaces any AudioSource assigned in the inspector with the one on this object;
			// Start needs it to be non-null.
			AudioSource = GetComponent<AudioSource>();
		}

		public void Start()
		{
			switch (Style)
			{
				case ImpactMessageStyle.Subtle:
				{
					// The RGB comes from the style colour and alpha starts at 0, so the fade-in
					// supplies all of the visibility.
					Text.color = new Color(SubtleColor.r, SubtleColor.g, SubtleColor.b, 0f);
					Text.transform.localScale = new Vector3(0.8f, 0.8f, 1f);

					_textSequence = DOTween.Sequence();
					_textSequence.Insert(0f, DOTween.ToAlpha(() => Text.color, value => Text.color = value, 1f, 0.1f).SetEase(Ease.OutQuad));
					_textSequence.Insert(0f, Text.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad));
					_textSequence.Insert(1.6f, DOTween.ToAlpha(() => Text.color, value => Text.color = value, 0f, 1f).SetEase(Ease.OutQuad));
					_textSequence.OnComplete(() =>
					{
						gameObject.SetActive(false);
						// Deactivating first means the object is already hidden by the time a
						// poller sees IsCompleted and destroys it.
						IsCompleted = true;
					});
					break;
				}
				case ImpactMessageStyle.Prominent:
				{
					Text.color = new Color(ProminentColor.r, ProminentColor.g, ProminentColor.b, 0f);
					Text.transform.localScale = new Vector3(3f, 3f, 1f);

					_textSequence = DOTween.Sequence();
					_textSequence.Insert(0f, DOTween.ToAlpha(() => Text.color, value => Text.color = value, 1f, 0.1f).SetEase(Ease.OutQuad));
					_textSequence.Insert(0f, Text.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad));
					_textSequence.Insert(1.6f, DOTween.ToAlpha(() => Text.color, value => Text.color = value, 0f, 1f).SetEase(Ease.OutQuad));
					_textSequence.OnComplete(() =>
					{
						gameObject.SetActive(false);
						IsCompleted = true;
					});
					break;
				}
				default:
					// Reached only by an enum value that has no case here; the animation is not
					// built and the sound does not play.
					throw new ArgumentOutOfRangeException("gameMessageType");
			}

			// The sound plays only if a clip is assigned; with no clip the message is silent.
			if (AudioSource.clip != null)
			{
				AudioSource.Play();
			}
		}
	}
}
