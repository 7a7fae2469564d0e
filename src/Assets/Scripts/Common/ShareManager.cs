/*
 * Shares a screenshot with text from a score game-over screen. BeginShare stores the text and
 * starts the Share coroutine. Share hides the panel and camera effects, shows the game UI, waits
 * for the end of the frame, shares, and then restores the game-over view.
 */
using System.Collections;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Common
{
    internal class ShareManager : MonoBehaviour
    {
        public ScoreGameOverPanel GameOverPanel;
        public GameObject GameUI;
        public Game.GameCamera GameCamera;
        public NativeShare NativeShare;

        /// <summary>
        /// Kept in a field because the coroutine is started by name and cannot take the text as an
        /// argument.
        /// </summary>
        private string _textToPost;

        // Public methods
        // ---------------------------------------------------------------------
        #region Sharing
        public void BeginShare(string textToPost)
        {
            // A null text means there is nothing to share.
            if (textToPost == null)
            {
                return;
            }

            _textToPost = textToPost;
            // The coroutine is looked up by the string "Share", so renaming that method stops
            // sharing without a compile error.
            StartCoroutine("Share");
        }

        private IEnumerator Share()
        {
            GameCamera.DisableEffects();
            GameOverPanel.gameObject.SetActive(false);
            GameUI.SetActive(true);
            // Waiting for the end of the frame lets the view changes above render before the
            // screenshot is taken.
            yield return new WaitForEndOfFrame();
            NativeShare.ShareScreenshotWithText(_textToPost);
            GameCamera.EnableEffects();
            GameOverPanel.gameObject.SetActive(true);
            GameUI.SetActive(false);
        }
        #endregion
    }
}
