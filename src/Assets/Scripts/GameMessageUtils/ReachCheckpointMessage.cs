/*
 * Fades a checkpoint message in and out through the CanvasGroup alpha on this object. The fade-in
 * tween (0.3 seconds, delay 0.1) is inserted at the start. The fade-out tween (1 second, delay
 * 1.6) is appended after it. At the end the object deactivates itself and sets IsCompleted. A
 * sound plays at the start if a clip is set.
 */
using Assets.Scripts.Game;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameMessageUtils
{
	class ReachCheckpointMessage : GameMessageBase
	{
		public Text Text;

		public AudioSource AudioSource;

		private CanvasGroup _canvasGroup;

		private Sequence _animationSequence;

		public override bool IsCompleted { get; protected set; }

		public void Awake()
		{
			AudioSource = GetComponent<AudioSource>();
			// Start depends on this CanvasGroup, so the object must have one.
			_canvasGroup = GetComponent<CanvasGroup>();
		}

		public void Start()
		{
			_canvasGroup.alpha = 0f;
			_animationSequence = DOTween.Sequence();
			_animationSequence.Insert(0f, DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 1f, 0.3f).SetEase(Ease.OutQuad).SetDelay(0.1f));
			_animationSequence.Append(DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 0f, 1f).SetEase(Ease.InOutQuad).SetDelay(1.6f));
			_animationSequence.OnComplete(() =>
			{
				gameObject.SetActive(false);
				IsCompleted = true;
			});

			if (AudioSource.clip != null)
			{
				AudioSource.Play();
			}
		}
	}
}
