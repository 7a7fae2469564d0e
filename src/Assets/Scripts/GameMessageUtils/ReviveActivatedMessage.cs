/*
 * Runs a revive notice through a DOTween sequence that starts on the first Update instead of in
 * Start. Over 0.21 seconds (0.3 × 0.7) alpha fades in, while the scale goes from 1.6 to 1 over 0.3
 * seconds with an OutBack overshoot. A one-second fade-out begins at 2 seconds. IsCompleted
 * becomes true when that fade-out ends, at about 3 seconds. This message does not deactivate
 * itself.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GameMessageUtils
{
	class ReviveActivatedMessage : GameMessageBase
	{
		public override bool IsCompleted { get; protected set; }

		private Sequence _sequence;

		private CanvasGroup _canvasGroup;

		private AudioSource _audioSource;

		/// <summary>
		/// Makes the setup in Update run only once, on the first frame.
		/// </summary>
		private bool _isInitialized;

		public void Awake()
		{
			_audioSource = GetComponent<AudioSource>();
			_canvasGroup = GetComponent<CanvasGroup>();
		}

		public void Update()
		{
			if (!_isInitialized)
			{
				_isInitialized = true;

				_canvasGroup.alpha = 0f;
				_sequence = DOTween.Sequence();

				const float fadeInDuration = 0.3f;

				transform.localScale = new Vector3(1.6f, 1.6f, 1f);
				_sequence.Insert(0f, DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 1f, fadeInDuration * 0.7f).SetEase(Ease.OutQuad));
				_sequence.Insert(0f, transform.DOScale(Vector3.one, fadeInDuration).SetEase(Ease.OutBack));
				_sequence.Insert(2f, DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 0f, 1f).SetEase(Ease.InOutQuad).OnComplete(() =>
				{
					IsCompleted = true;
				}));

				// Plays without checking for a clip.
				_audioSource.Play();
			}
		}
	}
}
