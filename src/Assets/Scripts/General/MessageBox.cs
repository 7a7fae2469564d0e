/*
 * A modal dialog that shows a message with one or two buttons, reports the answer through a
 * callback and then destroys itself. Initialize must be called after instantiation to set the
 * text, labels and listeners. The left button reports Negative and the right button reports
 * Positive. While enabled, the box claims the back-button receiver, so Escape answers Negative
 * only when this box is the active receiver.
 */
using System;
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
    public class MessageBox : MonoBehaviour
    {
        public Text text;
        public Button leftButton;
        public Button rightButton;

        /// <summary>
        /// Kept for the Escape handling in Update, while the button listeners use the captured
        /// parameter.
        /// </summary>
        private Common.MessageBoxCallBack _callBack;

        public void OnEnable()
        {
            BackButtonReceiver.SetActiveReceiver(gameObject);
        }

        public void OnDisable()
        {
            BackButtonReceiver.ReleaseReceiver(gameObject);
        }

        public void Initialize(string msg, Common.MessageBoxButtons buttons, Common.MessageBoxCallBack callBack,
            MessageBoxButtonOrder buttonOrder = MessageBoxButtonOrder.NegativePositive)
        {
            // PositiveNegative swaps the two buttons, so the positive answer sits on the left.
            if (buttonOrder == MessageBoxButtonOrder.PositiveNegative)
            {
                var positiveButton = rightButton;
                rightButton = leftButton;
                leftButton = positiveButton;
            }

            _callBack = callBack;
            text.text = msg;
            switch (buttons)
            {
                // With OK only the right button remains, so the single possible answer is
                // Positive.
                case Common.MessageBoxButtons.OK:
                    leftButton.gameObject.SetActive(false);
                    rightButton.GetComponentInChildren<Text>().text = "Ok";
                    break;
                case Common.MessageBoxButtons.OKCancel:
                    leftButton.GetComponentInChildren<Text>().text = "Cancel";
                    rightButton.GetComponentInChildren<Text>().text = "Ok";
                    break;
                case Common.MessageBoxButtons.YesNo:
                    leftButton.GetComponentInChildren<Text>().text = "No";
                    rightButton.GetComponentInChildren<Text>().text = "Yes";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("buttons");
            }

            leftButton.onClick.AddListener(() =>
            {
                Click.Instance.Play();
                if (callBack != null)
                {
                    callBack(Common.DialogResult.Negative);
                }

                // Destroying the object triggers OnDisable, which releases the back-button
                // receiver for whatever was below.
                Destroy(gameObject);
            });

            rightButton.onClick.AddListener(() =>
            {
                Click.Instance.Play();
                if (callBack != null)
                {
                    callBack(Common.DialogResult.Positive);
                }

                Destroy(gameObject);
            });
        }

        public void Update()
        {
            // GetKeyUp fires once per release, so one press gives one answer.
            if (Input.GetKeyUp(KeyCode.Escape) && BackButtonReceiver.ActiveReceiver == gameObject)
            {
                Click.Instance.Play();
                if (_callBack != null)
                {
                    _callBack(Common.DialogResult.Negative);
                }

                Destroy(gameObject);
            }
        }
    }
}
