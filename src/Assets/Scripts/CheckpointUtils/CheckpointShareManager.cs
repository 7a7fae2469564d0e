using System.Collections;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.CheckpointUtils
{
    internal class CheckpointShareManager : MonoBehaviour
    {
        public CheckpointGameOverPanel GameOverPanel;
        public Game.GameCamera GameCamera;
        public NativeShare NativeShare;

        private CheckpointGameResult _gameResult;

        // Public methods
        // ---------------------------------------------------------------------
        #region Sharing
        public void BeginShare(CheckpointGameResult gameResult)
        {
            // A null result means there is nothing to share.
            if (gameResult == null)
            {
                return;
            }

            _gameResult = gameResult;
            // Started by name, so renaming Share breaks this call without a compile error.
            StartCoroutine("Share");
        }

        private IEnumerator Share()
        {
            string textToPost = string.Format("{0} on #popcornchef. https://www.facebook.com/soldaza", _gameResult.Score);
            // The panel and effects are hidden so the screenshot shows the plain game screen.
            GameCamera.DisableEffects();
            GameOverPanel.gameObject.SetActive(false);
            GameOverPanel.GameUI.SetActive(true);
            // Waits until the frame has rendered without the panel before capturing.
            yield return new WaitForEndOfFrame();
            NativeShare.ShareScreenshotWithText(textToPost);
            GameCamera.EnableEffects();
            GameOverPanel.gameObject.SetActive(true);
            GameOverPanel.GameUI.SetActive(false);
        }
        #endregion
    }
}
