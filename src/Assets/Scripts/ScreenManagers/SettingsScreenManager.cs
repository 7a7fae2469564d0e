/*
 * Runs the settings panel: sound and music toggles, Rate, View Tutorial, About and a Back button.
 * Awake wires Back and hides Rate on desktop. Start sets the button texts, wires the remaining
 * buttons and subscribes to the static GlobalSettings.PropertyChanged event. OnDestroy removes
 * that subscription. Whenever a setting changes, the Rate button is hidden once the game is marked
 * as rated. Back and Escape both return to the main panel through the shared ScreenManager.
 */
#region

using System.ComponentModel;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.ScreenManagers
{
  internal class SettingsScreenManager : MonoBehaviour
  {
    public ScreenManager ScreenManager;

    public GameObject AboutScreen;
    public GameObject MainScreen;
    public Button BackButton;
    public Button SoundButton;
    public Button MusicButton;
    public Button RateButton;
    public Button ViewTutorialButton;
    public Button AboutButton;

    public void OnEnable()
    {
      BackButtonReceiver.SetActiveReceiver(gameObject, false);
      // Awake runs before OnEnable, so this refresh sees the desktop hide. It picks up a Rated
      // change made while the panel was off.
      RefreshBtnVisibility();
    }

    public void OnDisable()
    {
      BackButtonReceiver.ReleaseReceiver(gameObject);
    }

    public void Awake()
    {
      BackButton.onClick.AddListener(() =>
      {
        Click.Instance.Play();
        ScreenManager.OpenPanel(MainScreen);
      });

      // This hide is permanent, because RefreshBtnVisibility only ever acts on a Rate button that
      // is still active.
      RateButton.gameObject.SetActive(!Helper.IsOnDesktopPlatform());
    }

    public void Start()
    {
      RefreshBtnTexts();
      RefreshBtnVisibility();

      // The subscription lasts until OnDestroy, not just while enabled, so visibility keeps
      // updating while the panel is hidden.
      GlobalSettings.PropertyChanged += GlobalSettingsOnPropertyChanged;

      SoundButton.onClick.AddListener(() =>
      {
        Click.Instance.Play();
        // The text refreshes right after the toggle, because PropertyChanged here only updates
        // visibility, not labels.
        GlobalSettings.SFXEnabled = !GlobalSettings.SFXEnabled;
        RefreshBtnTexts();
      });

      MusicButton.onClick.AddListener(() =>
      {
        Click.Instance.Play();
        GlobalSettings.MusicEnabled = !GlobalSettings.MusicEnabled;
        RefreshBtnTexts();
      });

      AboutButton.onClick.AddListener(() =>
      {
        Click.Instance.Play();
        ScreenManager.OpenPanel(AboutScreen);
      });

      RateButton.onClick.AddListener(GameHelper.LaunchAppRate);

      // Loads the scene by name and, unlike the other buttons, plays no click.
      ViewTutorialButton.onClick.AddListener(() => Application.LoadLevel("Tutorial"));
    }

    public void Update()
    {
      // Unlike PackCompletedDialog, this does not check BackButtonReceiver.ActiveReceiver before
      // reacting.
      if (Input.GetKeyUp(KeyCode.Escape))
      {
        Click.Instance.Play();
        ScreenManager.OpenPanel(MainScreen);
      }
    }

    public void OnDestroy()
    {
      GlobalSettings.PropertyChanged -= GlobalSettingsOnPropertyChanged;
    }

    private void GlobalSettingsOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      RefreshBtnVisibility();
    }

    private void RefreshBtnVisibility()
    {
      // Once the button is inactive, whether from the desktop hide or from being rated, nothing
      // here shows it again.
      if (RateButton.gameObject.activeSelf)
        RateButton.gameObject.SetActive(!GlobalSettings.Rated);
    }

    private void RefreshBtnTexts()
    {
      // Uses the first Text found under each button.
      SoundButton.GetComponentInChildren<Text>().text = GlobalSettings.SFXEnabled ? "Sound is On" : "Sound is Off";
      MusicButton.GetComponentInChildren<Text>().text = GlobalSettings.MusicEnabled ? "Music is On" : "Music is Off";
    }
  }
}
