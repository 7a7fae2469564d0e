/*
 * Animates the game-over panel. Start hides every active child row and the play button and turns
 * off their buttons, then calls PresentOffers after StartDelay. PresentOffers joins the rows into
 * one sequence that pops each row in turn, enabling its offer button and playing a pop sound, and
 * then fades in the play button. When the last row finishes, FlashOfferButtons moves a highlight
 * colour from one visible offer button to the next. OnDisable and OnEnable restart the flashing
 * after the panel is re-enabled, because Unity stops coroutines on disable.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.GameOverRowUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Assets.Scripts.GameOverUtils
{
	class GameOverRowsPresenter : MonoBehaviour
	{
		public CanvasGroup PlayButton;

		public Color OfferButtonBaseColor;

		public Color OfferButtonHighlightColor;

		public float RowPulseDuration = 0.15f;

		public float StartDelay = 0.3f;

		public float PlayBtnDelay = 0.3f;

		public float RowScaleUp = 1.12f;

		public float OfferBtnFlashDuration = 0.6f;

		public float OfferBtnColorSwitchDuration = 0.15f;

		public Ease OfferBtnColorSwitchEase = Ease.InOutQuad;

		public AudioSource RowPopAudioSource;

		/// <summary>
		/// The button that now has the highlight; null means none is lit.
		/// </summary>
		private OfferRow _currentFlashingOffer;

		/// <summary>
		/// Set on every disable, so OnEnable knows the flashing coroutine has stopped.
		/// </summary>
		private bool _wasCoroutineStopped;

		/// <summary>
		/// Set when the last row's pop finishes. It keeps OnEnable from starting the flashing
		/// before the rows have been shown.
		/// </summary>
		private bool _wereRowsPresented;

		public void OnEnable()
		{
			// If the rows are still animating, the last row's OnComplete starts the flashing
			// instead, so it is not started twice.
			if (_wasCoroutineStopped && _wereRowsPresented)
			{
				_wasCoroutineStopped = false;
				StartCoroutine(FlashOfferButtons());
			}
		}

		public void OnDisable()
		{
			_wasCoroutineStopped = true;
		}

		public void Start()
		{
			for (var child = 0; child < transform.childCount; child++)
			{
				// Only rows active at this point are prepared; rows that deactivated themselves in
				// their own Awake are skipped here and in PresentOffers.
				if (transform.GetChild(child).gameObject.activeSelf)
				{
					var currentCanvasGroup = transform.GetChild(child).GetComponent<CanvasGroup>();
					if (currentCanvasGroup != null)
					{
						currentCanvasGroup.alpha = 0f;
					}

					var offerRow = transform.GetChild(child).GetComponent<OfferRow>();
					if (offerRow != null)
					{
						// Offer buttons stay disabled until their row's pop starts, so a row
						// cannot be clicked while it is invisible.
						offerRow.OfferButton.Button.interactable = false;
					}
				}
			}

			PlayButton.GetComponent<Button>().interactable = false;
			PlayButton.alpha = 0f;
			Invoke("PresentOffers", StartDelay);
		}

		private void PresentOffers()
		{
			var rowSequenceAllInOne = DOTween.Sequence();
			Sequence lastRowSequence = null;

			for (var child = 0; child < transform.childCount; child++)
			{
				if (!transform.GetChild(child).gameObject.activeSelf)
				{
					continue;
				}

				var currentCanvasGroup = transform.GetChild(child).GetComponent<CanvasGroup>();
				if (currentCanvasGroup != null)
				{
					var rowSequence = DOTween.Sequence();
					// Each row takes two pulses: it scales to RowScaleUp while fading in, then
					// scales back to 1. With the defaults of 1.12 and 0.15 seconds, one row takes
					// 0.3 seconds and three rows take 0.9 seconds.
					rowSequence.Insert(0f, currentCanvasGroup.transform.DOScale(new Vector3(RowScaleUp, RowScaleUp, 1f), RowPulseDuration).SetEase(Ease.OutQuad));
					rowSequence.Insert(0f, DOTween.To(() => currentCanvasGroup.alpha, value => currentCanvasGroup.alpha = value, 1f, RowPulseDuration).SetEase(Ease.OutQuad));
					rowSequence.Append(currentCanvasGroup.transform.DOScale(Vector3.one, RowPulseDuration).SetEase(Ease.InOutQuad));

					// Searches the row and its children, unlike Start, which checks only the row
					// itself.
					var currentOfferRow = transform.GetChild(child).GetComponentInChildren<OfferRow>();
					if (currentOfferRow != null)
					{
						rowSequence.OnStart(() =>
						{
							currentOfferRow.OfferButton.Button.interactable = true;
							RowPopAudioSource.Play();
						});
					}
					else
					{
						rowSequence.OnStart(() =>
						{
							RowPopAudioSource.Play();
						});
					}
					// Appending plays the rows one after another in the order of the children.
					rowSequenceAllInOne.Append(rowSequence);

					lastRowSequence = rowSequence;
				}
			}

			// Null when no active child has a CanvasGroup; in that case flashing never starts.
			if (lastRowSequence != null)
			{
				lastRowSequence.OnComplete(() =>
				{
					_wereRowsPresented = true;
					// StartCoroutine cannot run on an inactive object. The flag set above lets
					// OnEnable start the flashing later instead.
					if (gameObject.activeSelf && gameObject.activeInHierarchy)
					{
						StartCoroutine(FlashOfferButtons());
					}
				});
			}
			// The play button fades in over twice the pulse time after PlayBtnDelay, following the
			// last row, and it becomes clickable when its fade starts.
			rowSequenceAllInOne.Append(DOTween.To(() => PlayButton.alpha, value => PlayButton.alpha = value, 1f, RowPulseDuration * 2f).SetEase(Ease.OutQuad).OnStart(() =>
			{
				PlayButton.GetComponent<Button>().interactable = true;
			}).SetDelay(PlayBtnDelay));
		}

		private IEnumerator FlashOfferButtons()
		{
			// Waits one pulse before the first flash.
			yield return new WaitForSeconds(RowPulseDuration);
			
			while (true)
			{
				// The list is rebuilt on every tick, so rows or buttons hidden in the meantime
				// drop out of the cycle.
				List<OfferRow> offerRows = new List<OfferRow>(10);
				for (var i = 0; i < transform.childCount; i++)
				{
					var offerRow = transform.GetChild(i).GetComponent<OfferRow>();
					if (offerRow != null && offerRow.gameObject.activeSelf && offerRow.OfferButton.gameObject.activeSelf)
					{
						offerRows.Add(offerRow);
					}
				}
				if (offerRows.Count > 0)
				{
					if (_currentFlashingOffer == null)
					{
						_currentFlashingOffer = offerRows[0];
						FlashColor(_currentFlashingOffer, OfferButtonHighlightColor);
					}
					else
					{
						FlashColor(_currentFlashingOffer, OfferButtonBaseColor);
						if (offerRows.Count > 1)
						{
							// If the lit row has left the list, IndexOf returns -1 and the
							// highlight moves to the first row. Past the end it wraps around: with
							// rows A and B the highlight goes A, B, A.
							var nextFlashIndex = offerRows.IndexOf(_currentFlashingOffer) + 1;
							if (nextFlashIndex < offerRows.Count)
							{
								_currentFlashingOffer = offerRows[nextFlashIndex];
							}
							else
							{
								_currentFlashingOffer = offerRows[0];
							}
							FlashColor(_currentFlashingOffer, OfferButtonHighlightColor);
						}
						else
						{
							// With a single row, clearing the highlight makes the next tick light
							// it again, so one button blinks on and off every other tick.
							_currentFlashingOffer = null;
						}
					}
				}

				yield return new WaitForSeconds(OfferBtnFlashDuration);
			}
		}

		private void FlashColor(OfferRow offerRow, Color targetColor)
		{
			// Only the button background is tweened; earlier colour tweens are left running.
			DOTween.To(() => offerRow.OfferButton.Background.color, value => offerRow.OfferButton.Background.color = value, targetColor, OfferBtnColorSwitchDuration).SetEase(OfferBtnColorSwitchEase);
		}
	}
}
