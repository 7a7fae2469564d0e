/*
 * Reacts to the game manager's GameOver event by recording the result, collecting any skins it
 * unlocked and, unless the player quit, presenting the end-of-game screens. Unlocked-skin dialogs
 * are shown one at a time from the shared _unlockedSkins list, and each close triggers the next
 * one. The game canvas and the GameOverPanel appear only once that list is empty. Share is a
 * coroutine started from the share button: it captures the gameplay view, builds a caption and
 * hands both to Android's share chooser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.ChallengeUtils;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Assets.Scripts.GameOver
{
    class GameOverManager : MonoBehaviour
    {
        public GameManager GameManager;
        public GameOverPanel GameOverPanel;
        public Canvas GameCanvas;
        public Button ShareButton;

        public SkinUnlockedDialog SkinUnlockedDialogPrefab;

        /// <summary>
        /// Set by the GameOver handler and read later by ShowNextWindow and Share, so both rely on
        /// that event having fired first.
        /// </summary>
        private GameResult _gameResult;
        /// <summary>
        /// Queue of skins still to announce; ShowNextWindow removes the head each time it opens a
        /// dialog.
        /// </summary>
        private List<UnlockedSkinChallenge> _unlockedSkins;

        public void Awake()
        {
            // Both start hidden; the GameOver handler and ShowNextWindow decide when they become
            // visible.
            ShareButton.gameObject.SetActive(false);
            GameOverPanel.gameObject.SetActive(false);
            GameManager.GameOver += (sender, args) =>
            {
                _gameResult = args.GameResult;
                PlayerManager.Instance.SubmitGameResult(args.GameResult);
                // Statistics are read from disk after SubmitGameResult has been called, and the
                // returned list drives the dialog chain below.
                _unlockedSkins = SkinChallengeManager.Instance.Refresh(PlayerManager.Instance.GetPlayerDataFromDisk().GameStatistics, args.GameResult);
            
                // On a quit no dialogs, panel or share button are shown, though the result is
                // still submitted and skins are still refreshed.
                if (_gameResult.GameOverReason != GameOverReason.Quit)
                {
                    // Sharing is offered only for a positive score on non-desktop platforms, since
                    // Share relies on Unity's Android Java bridge.
                    if (_gameResult.Score > 0 && !GameHelper.IsOnDesktopPlatform())
                    {
                        ShareButton.gameObject.SetActive(true);
                        ShareButton.onClick.AddListener(() => StartCoroutine(Share()));
                    }

                    ShowNextWindow();
                }
            };
        }

        /// <summary>
        /// Shows the next pending skin dialog or, once none remain, the game-over panel. For
        /// example, with two unlocked skins the first call opens dialog one, its close opens dialog
        /// two, and that close reaches the else branch and calls Appear.
        /// </summary>
        private void ShowNextWindow()
        {
            if (_unlockedSkins.Count > 0)
            {
                // The game canvas stays hidden while any unlocked-skin dialog is open.
                GameCanvas.gameObject.SetActive(false);
                var skinUnlockedDialog = Instantiate(SkinUnlockedDialogPrefab);
                skinUnlockedDialog.Initialize(_unlockedSkins[0].UnlockedSkin.ID);
                // Removing the shown entry means each skin is announced once and the chain of
                // calls ends when the list runs out.
                _unlockedSkins.RemoveAt(0);
                skinUnlockedDialog.Closed += SkinUnlockedDialogOnClosed;
            }
            else
            {
                GameCanvas.gameObject.SetActive(true);
                GameOverPanel.Appear(_gameResult);    
            }
        }

        private void SkinUnlockedDialogOnClosed(object sender, SkinUnlockedDialogEventArgs args)
        {
            var skinUnlockedDialog = sender as SkinUnlockedDialog;
            if (skinUnlockedDialog != null)
            {
                // Unsubscribing keeps a dialog from re-entering the chain if it raises Closed
                // again.
                skinUnlockedDialog.Closed -= SkinUnlockedDialogOnClosed;
            }

            ShowNextWindow();
        }

        private IEnumerator Share()
        {
            // Effects, panel and share button are hidden and the gameplay UI is shown, so the
            // screenshot captures the play view without the overlays.
            GameOverPanel.Grayscale.enabled = false;
            GameOverPanel.Fisheye.enabled = false;
            GameOverPanel.gameObject.SetActive(false);
            GameOverPanel.GameUI.SetActive(true);
            ShareButton.gameObject.SetActive(false);

            // Waiting for the end of the frame lets the frame render with the overlays hidden
            // before its pixels are read.
            yield return new WaitForEndOfFrame();

            var screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenshot.Apply();

            // The overlay state is restored right after the capture, so the hidden layout lasts
            // for that one frame only.
            GameOverPanel.Grayscale.enabled = true;
            GameOverPanel.Fisheye.enabled = true;
            GameOverPanel.gameObject.SetActive(true);
            GameOverPanel.GameUI.SetActive(false);
            ShareButton.gameObject.SetActive(true);
            var playerData = PlayerManager.Instance.GetPlayerDataFromDisk();
            string textToPost;

            // Below the saved high score the caption also names the best score; at or above it,
            // such as after a new record, only the current score is posted.
            if (_gameResult.Score < playerData.HighScore)
            {
                textToPost = string.Format("{0} on #popcornchef. My top is {1}. https://studio.example/game",
                    _gameResult.Score, playerData.HighScore);
            }
            else
            {
                textToPost = string.Format("{0} on #popcornchef. https://studio.example/game",
                    _gameResult.Score);
            }

            byte[] dataToSave = screenshot.EncodeToPNG();
            // The texture is destroyed once it is encoded, because only its PNG bytes are needed
            // from here on.
            Destroy(screenshot);

            // The format string's letters h, s, f and t are read as time specifiers, so the file name
            // changes with the time of the share.
            var newFilename = DateTime.Now.ToString("PopcornChefScreenshot") + ".png";
            string destination = System.IO.Path.Combine(Application.persistentDataPath, newFilename);
            System.IO.File.WriteAllBytes(destination, dataToSave);

            // Builds an ACTION_SEND intent carrying the image stream, the caption text and the
            // image/png type, then starts it through a chooser from Unity's current Android
            // activity.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textToPost);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", jChooser);

        }
    }
}
