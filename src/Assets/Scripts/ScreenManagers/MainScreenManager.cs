/*
 * Drives the main menu. On Awake it shows the saved checkpoint high score and shows only the
 * button group for the current platform. While enabled it holds the back-button receiver slot and
 * opens a Yes/No quit dialog on Escape, with a flag so only one dialog is open at a time. Its
 * public methods each play the click sound, then either open a panel through the shared
 * ScreenManager or load a game scene by its index.
 */
#region

using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.ScreenManagers
{
  internal class MainScreenManager : MonoBehaviour
  {
    public GameObject SettingsCanvas;
    public GameObject StatsCanvas;
    public GameObject SkinsCanvas;

    public ScreenManager ScreenManager;

    public Text HighScoreText;
    public GameObject AndroidBtns;
    public GameObject IOSBtns;
    public GameObject DefaultBtns;

    /// <summary>
    /// True from when the quit dialog is shown until its callback runs; a guard against stacking
    /// several dialogs on repeated Escape presses.
    /// </summary>
    private bool _isQuitDialogOpen;

    /// <summary>
    /// Claims the back-button receiver while this menu is enabled and releases it in OnDisable, so
    /// other screens can take it over.
    /// </summary>
    public void OnEnable()
    {
      BackButtonReceiver.SetActiveReceiver(gameObject, false);
    }

    public void OnDisable()
    {
      BackButtonReceiver.ReleaseReceiver(gameObject);
    }

    public void Awake()
    {
      // The stored high score goes to a checkpoint index and back, so the text shows the score
      // GameHelper maps that index to, not the raw stored value.
      var savedScoreCheckpoint = GameHelper.ConvertScoreToCheckpointIndex(PlayerManager.Instance.CachedPlayerDataCopy.CheckpointHighScore);
      // Invariant culture keeps the number free of locale-specific formatting.
      HighScoreText.text = GameHelper.ConvertCheckpointIndexToScore(savedScoreCheckpoint).ToString(CultureInfo.InvariantCulture);

      var allBtns = new List<GameObject> {AndroidBtns, IOSBtns, DefaultBtns};
      // Android is checked before iOS; any other platform falls back to the default group.
      var btnsToActivate = DefaultBtns;
      if (Helper.IsOnAndroid())
        btnsToActivate = AndroidBtns;
      else if (Helper.IsOniOS())
        btnsToActivate = IOSBtns;

      // Every group except the chosen one is turned off, then the chosen one is turned on, so
      // exactly one group ends up visible.
      foreach (GameObject btnGroup in allBtns)
      {
        if (btnGroup != btnsToActivate)
          btnGroup.SetActive(false);
      }

      btnsToActivate.SetActive(true);
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
      {
        // The click plays on every Escape release, even while the quit dialog is already open.
        Click.Instance.Play();
        if (!_isQuitDialogOpen)
        {
          _isQuitDialogOpen = true;
          MessageBoxLauncher.Instance.Show("Quit?", MessageBoxButtons.YesNo, result =>
          {
            // The flag is cleared for any result, so a later Escape can show the dialog again
            // after a negative answer.
            _isQuitDialogOpen = false;
            if (result == DialogResult.Positive)
              Application.Quit();
          }, MessageBoxButtonOrder.NegativePositive);
        }
      }
    }

    public void OpenSkinsScreen()
    {
      Click.Instance.Play();
      ScreenManager.OpenPanel(SkinsCanvas);
    }

    public void OpenStatsScreen()
    {
      Click.Instance.Play();
      ScreenManager.OpenPanel(StatsCanvas);
    }

    public void OpenSettingsScreen()
    {
      Click.Instance.Play();
      ScreenManager.OpenPanel(SettingsCanvas);
    }

    public void LaunchArcadeGame()
    {
      Click.Instance.Play();
      SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Game.Scene.Arcade));
    }

    public void LaunchCheckpointGame()
    {
      Click.Instance.Play();
      SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Game.Scene.Checkpoint));
    }
  }
}
