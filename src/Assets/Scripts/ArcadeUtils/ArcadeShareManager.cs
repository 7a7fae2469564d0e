/*
 * Lets the player share a screenshot from the arcade game-over screen. The share button is turned
 * on only on non-desktop platforms and only when the round scored above zero. Start reads the
 * result once; if GetResult returns null at that point, no listener is added. Share builds the
 * post text, swaps the panel for the game UI, captures and shares, then restores the game-over
 * view.
 */
using System.Collections;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ArcadeUtils
{
    internal class ArcadeShareManager : MonoBehaviour
    {
        public ArcadeGameManager ArcadeGameManager;
        public ArcadeGameOverPanel ArcadeGameOverPanel;
        public GameCamera GameCamera;

        public Button ShareButton;

        public NativeShare NativeShare;

        private ArcadeGameResult _gameResult;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
        public void Start()
        {
            _gameResult = ArcadeGameManager.GetResult();
            if (!Helper.IsOnDesktopPlatform() && _gameResult != null && _gameResult.Score > 0)
            {
                ShareButton.gameObject.SetActive(true);
                ShareButton.onClick.AddListener(() => StartCoroutine(Share()));
            }
        }
        #endregion

        // Private methods
        // ---------------------------------------------------------------------
        #region Sharing
        private IEnumerator Share()
        {
            PlayerData playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
            string textToPost;
            // The stored high score is mentioned only when this score is below it. For example, a
            // score of 12 against a best of 30 names both numbers, while a score equal to or above
            // the best posts just the score.
            if (_gameResult.Score < playerData.HighScore)
            {
                textToPost = string.Format("{0} on #popcornchef. My top is {1}. https://www.facebook.com/soldaza", _gameResult.Score, playerData.HighScore);
            }
            else
            {
                textToPost = string.Format("{0} on #popcornchef. https://www.facebook.com/soldaza", _gameResult.Score);
            }

            // The panel, camera effects and share button are hidden and the game UI is shown, so
            // the captured frame shows the play view.
            GameCamera.DisableEffects();
            ArcadeGameOverPanel.gameObject.SetActive(false);
            ArcadeGameOverPanel.GameUI.SetActive(true);
            ShareButton.gameObject.SetActive(false);
            // Waiting until the frame finishes rendering makes the screenshot reflect the view
            // changes above.
            yield return new WaitForEndOfFrame();
            NativeShare.ShareScreenshotWithText(textToPost);
            GameCamera.EnableEffects();
            ArcadeGameOverPanel.gameObject.SetActive(true);
            ArcadeGameOverPanel.GameUI.SetActive(false);
            ShareButton.gameObject.SetActive(true);
        }
        #endregion
    }
}
