/*
 * Animates the game-over rows into view and then cycles a highlight across their offer buttons.
 * Start hides each active row and locks the buttons. PresentOffers, run by name through Invoke
 * after StartDelay, pops the rows in child order and then fades in the play button, and the last
 * row's completion starts FlashOfferButtons. _currentFlashingOffer carries the highlighted row
 * between loop passes, and OnEnable with OnDisable restarts the loop after a deactivation stops
 * the object's coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverRowUtils
{
    class GameOverRowsPresenter : MonoBehaviour
    {
        public GameOverRowsManager GameOverRowsManager;

        public CanvasGroup PlayButton;

        public Color OfferButtonBaseColor;

        public Color OfferButtonHighlightColor;

        public AudioSource RowPopAudioSource;

        public float RowPulseDuration = 0.15f;

        public float StartDelay = 0.3f;

        public float PlayBtnDelay = 0.3f;

        public float RowScaleUp = 1.12f;

        public float OfferBtnFlashDuration = 0.6f;

        public float OfferBtnColorSwitchDuration = 0.15f;

        public Ease OfferBtnColorSwitchEase = Ease.InOutQuad;

        /// <summary>
        /// Row whose button currently has the highlight color, or null when none has it.
        /// </summary>
        private OfferRow _currentFlashingOffer;
        /// <summary>
        /// Set on every disable, so that the next enable restarts the flashing loop.
        /// </summary>
        private bool _wasCoroutineStopped;

        public void OnEnable()
        {
            if (_wasCoroutineStopped)
            {
                _wasCoroutineStopped = false;
                StartCoroutine(this.FlashOfferButtons());
            }
        }
        
        public void OnDisable()
        {
            _wasCoroutineStopped = true;
        }

        /// <summary>
        /// Reads each row's activeSelf, so rows must have set their own visibility before this
        /// runs; inactive rows are left untouched and are never animated.
        /// </summary>
        public void Start()
        {
            for (var i = 0; i < GameOverRowsManager.transform.childCount; i++)
            {
                if (GameOverRowsManager.transform.GetChild(i).gameObject.activeSelf)
                {
                    var canvasGroup = GameOverRowsManager.transform.GetChild(i).GetComponent<CanvasGroup>();
                    if (canvasGroup != null)
                    {
                        canvasGroup.alpha = 0f;
                    }
                    var offerRow = GameOverRowsManager.transform.GetChild(i).GetComponent<OfferRow>();
                    if (offerRow != null)
                    {
                        offerRow.OfferButton.Button.interactable = false;
                    }
                }
            }
            PlayButton.GetComponent<Button>().interactable = false;
            PlayButton.alpha = 0f;

            // Invoke looks the method up by its name, so renaming PresentOffers breaks this call
            // without a compile error.
            this.Invoke("PresentOffers", this.StartDelay);
        }

        private void PresentOffers()
        {
            // Each row sequence lasts twice RowPulseDuration and the sequences are appended in
            // turn. For example, three rows with the defaults take 0.9 s, then the play button
            // waits 0.3 s and fades in over 0.3 s.
            var sequence = DOTween.Sequence();

            Sequence lastRowSequence = null;

            for (var i = 0; i < GameOverRowsManager.transform.childCount; i++)
            {
                if (!GameOverRowsManager.transform.GetChild(i).gameObject.activeSelf)
                {
                    continue;
                }

                var canvasGroup = GameOverRowsManager.transform.GetChild(i).GetComponent<CanvasGroup>();
                // Rows without a CanvasGroup are not animated, and their offer buttons are not
                // re-enabled here.
                if (canvasGroup != null)
                {
                    var offerSequence = DOTween.Sequence();
                    offerSequence.Insert(0f, canvasGroup.transform.DOScale(new Vector3(this.RowScaleUp, this.RowScaleUp, 1f), this.RowPulseDuration).SetEase(Ease.OutQuad));
                    offerSequence.Insert(0f, DOTween.To(() => canvasGroup.alpha, value => canvasGroup.alpha = value, 1, this.RowPulseDuration).SetEase(Ease.OutQuad));
                    offerSequence.Append(canvasGroup.transform.DOScale(Vector3.one, this.RowPulseDuration).SetEase(Ease.InOutQuad));

                    var offerRow = GameOverRowsManager.transform.GetChild(i).GetComponent<OfferRow>();
                    if (offerRow != null)
                    {
                        // An offer button becomes clickable only when its row starts appearing,
                        // and each row plays the pop sound as it starts.
                        offerSequence.OnStart(() =>
                        {
                            offerRow.OfferButton.Button.interactable = true;
                            RowPopAudioSource.Play();
                        });
                    }
                    else
                    {
                        offerSequence.OnStart(RowPopAudioSource.Play);
                    }

                    sequence.Append(offerSequence);

                    lastRowSequence = offerSequence;
                }
            }

            if (lastRowSequence != null)
            {
                lastRowSequence.OnComplete(() =>
                {
                    // Unity cannot start a coroutine on an inactive object, so flashing starts
                    // here only while this object is active; otherwise OnEnable starts it later.
                    if (this.gameObject.activeSelf && this.gameObject.activeInHierarchy)
                    {
                        StartCoroutine(this.FlashOfferButtons());    
                    }
                });
            }

            sequence.Append(DOTween.To(() => PlayButton.alpha, value => PlayButton.alpha = value, 1, RowPulseDuration * 2)
                .SetEase(Ease.OutQuad)
                .SetDelay(PlayBtnDelay)
                .OnStart(() => PlayButton.GetComponent<Button>().interactable = true));
        }

        /// <summary>
        /// Every OfferRow child whose row and button are both active is collected anew on each
        /// pass, so a row whose button has been hidden, such as a claimed reward, drops out of the
        /// rotation.
        /// </summary>
        private IEnumerator FlashOfferButtons()
        {
            yield return new WaitForSeconds(RowPulseDuration);

            while (true)
            {
                var offerRows = new List<OfferRow>(10);    
                for (var i = 0; i < this.GameOverRowsManager.transform.childCount; i++)
                {
                    var offerRow = this.GameOverRowsManager.transform.GetChild(i).GetComponent<OfferRow>();
                    if (offerRow != null && offerRow.gameObject.activeSelf && offerRow.OfferButton.gameObject.activeSelf)
                    {
                        offerRows.Add(offerRow);
                    }
                }

                if (offerRows.Count > 0)
                {
                    // With rows A and B the passes run as follows: A is highlighted; then A is
                    // reset and B highlighted; then B is reset and index 2 wraps back to A. With a
                    // single row the button alternates between highlighted and reset. If the
                    // current row has left the list, IndexOf gives -1 and the highlight moves to
                    // the first row.
                    if (_currentFlashingOffer == null)
                    {
                        _currentFlashingOffer = offerRows[0];
                        FlashColor(_currentFlashingOffer, this.OfferButtonHighlightColor);
                    }
                    else
                    {
                        FlashColor(_currentFlashingOffer, this.OfferButtonBaseColor);
                        if (offerRows.Count > 1)
                        {
                            var nextFlashIndex = offerRows.IndexOf(_currentFlashingOffer) + 1;
                            if (nextFlashIndex < offerRows.Count)
                            {
                                _currentFlashingOffer = offerRows[nextFlashIndex];
                            }
                            else
                            {
                                _currentFlashingOffer = offerRows[0];
                            }
                            FlashColor(_currentFlashingOffer, this.OfferButtonHighlightColor);
                        }
                        else
                        {
                            _currentFlashingOffer = null;
                        }
                    }
                }

                // WaitForSeconds uses scaled time, so a time scale of 0 pauses the rotation.
                yield return new WaitForSeconds(OfferBtnFlashDuration);
            }
        }

        /// <summary>
        /// Tweens the button background from its current color, so a reset called mid-highlight
        /// starts from the partly changed color.
        /// </summary>
        private void FlashColor(OfferRow offerRow, Color targetColor)
        {
            DOTween.To(() => offerRow.OfferButton.Background.color,
                value => offerRow.OfferButton.Background.color = value,
                targetColor, OfferBtnColorSwitchDuration).SetEase(OfferBtnColorSwitchEase);
        }
    }
}
