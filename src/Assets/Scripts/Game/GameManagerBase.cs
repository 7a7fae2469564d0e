/*
 * Controls a game mode's flow: it holds the scene's game components, ends the game exactly once
 * and announces it, and moves play from one pot to the next. Subclasses call the protected EndGame
 * and GoToNextPot and supply the back-button and pre-game-over steps. GeneralState is the shared
 * guard, since EndGame sets it to GameOver first.
 */
using System;
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Click = Assets.Scripts.Common.Click;

namespace Assets.Scripts.Game
{
  internal abstract class GameManagerBase : MonoBehaviour
  {
    public Button BackBtn;

    public PotSpawnerBase PotSpawner;
    public FillEvaluationManager FillEvaluationManager;
    public BackgroundManager BackgroundManager;
    public StoveManager StoveManager;
    public PopcornPopper PopcornPopper;
    public PopcornManager PopcornManager;
    public ActivePotManager ActivePotManager;
    public GameCleaner GameCleaner;
    public GameStatsTracker GameStatsTracker;

    protected Stove CurrentStove;

    private GameManagerState _generalState;

    public event EventHandler StateChanged;

    public event EventHandler<GameOverEventArgs> OnGameOver;
    public event EventHandler OnMovedToNewPot;

    public float CameraTransitionDuration = 0.3f;

    /// <summary>
    /// StateChanged fires only on an actual change of value.
    /// </summary>
    public GameManagerState GeneralState
    {
      get { return _generalState; }
      protected set
      {
        if (_generalState != value)
        {
          _generalState = value;
          if (StateChanged != null)
          {
            StateChanged(this, EventArgs.Empty);
          }
        }
      }
    }

    public virtual void Awake()
    {
      // Ends the game as a quit before loading the main scene, so statistics are submitted while
      // this scene is still loaded.
      BackBtn.onClick.AddListener(
        () =>
        {
          Click.Instance.Play();
          EndGame(GameOverReason.Quit, null);
          SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
        });
    }

    public void OnEnable()
    {
      Common.BackButtonReceiver.SetActiveReceiver(gameObject, false);
    }

    public void OnDisable()
    {
      Common.BackButtonReceiver.ReleaseReceiver(gameObject);
    }

    public void OnApplicationQuit()
    {
      EndGame(GameOverReason.Quit, null);
    }

    public void Update()
    {
      if (Common.Helper.IsBackButtonPressed(gameObject))
      {
        Click.Instance.Play();
        HandleBackButton();
      }
    }

    /// <summary>
    /// A second call returns at once, so the back button followed by OnApplicationQuit ends the
    /// game only once. Statistics are submitted only when no cheating was flagged, and
    /// OnPreGameOver runs before OnGameOver so the subclass acts before any listener.
    /// </summary>
    protected void EndGame(GameOverReason gameOverReason, FillEvaluationResultEventArgs lastFillEventArgs = null)
    {
      if (GeneralState == GameManagerState.GameOver)
      {
        return;
      }
      GeneralState = GameManagerState.GameOver;

      FillEvaluationManager.Stop();

      bool wasCheatingDetected = InjectionDetectorManager.Instance != null && InjectionDetectorManager.Instance.CheatingDetected;

      if (!wasCheatingDetected)
      {
        PlayerManager.Instance.SubmitGameStatistics(GameStatsTracker.GameStatistics);
      }

      GameOverEventArgs gameOverEventArgs = new GameOverEventArgs(gameOverReason, wasCheatingDetected,
                                                                  lastFillEventArgs);

      OnPreGameOver(gameOverEventArgs);
      if (OnGameOver != null)
      {
        OnGameOver(this, gameOverEventArgs);
      }
    }
    protected abstract void OnPreGameOver(GameOverEventArgs args);

    protected abstract void HandleBackButton();

    protected void GoToNextPot()
    {
      PopcornPopper.StopPopping();
      // Untagged objects are no longer found by code that looks them up by tag.
      foreach (Popcorn popcorn in PopcornManager.Popcorns)
      {
        popcorn.tag = "Untagged";
      }
      if (ActivePotManager.Pot != null)
      {
        foreach (PotCover potCover in ActivePotManager.Pot.PotCovers)
        {
          if (potCover != null)
          {
            potCover.tag = "Untagged";
          }
        }
      }
      FillEvaluationManager.Stop();

      // The first pot goes at x = 0; each later one goes one screen width right of the camera.
      // With the camera at 10 and a 6-unit screen, the stove is at 16 and the background stays
      // visible from 7 to 19, covering both screens during the pan.
      float currentStoveX = ActivePotManager.Pot == null
                              ? 0f
                              : Camera.main.transform.position.x + GlobalConstants.ScreenAreaInUnits.size.x;

      BackgroundManager.SetVisibilityRange(Camera.main.transform.position.x - GlobalConstants.ScreenAreaInUnits.size.x / 2,
                                           currentStoveX + GlobalConstants.ScreenAreaInUnits.size.x / 2);

      CurrentStove = StoveManager.AddNewStove(currentStoveX);

      // The old pot is binned before the new one replaces it; the popcorn is binned, then reset
      // onto the new pot.
      if (ActivePotManager.Pot != null)
      {
        GameCleaner.AddPotToBin(ActivePotManager.Pot);
      }
      ActivePotManager.Pot = PotSpawner.SpawnNewPot(currentStoveX);

      GameCleaner.AddPopcornToBin(PopcornManager.Popcorns);
      PopcornManager.Reset(ActivePotManager.Pot);

      GameCleaner.Clean();

      // Clean runs again and OnMovedToNewPot fires only after the camera reaches the new stove.
      Camera.main.transform.DOMoveX(currentStoveX, CameraTransitionDuration)
             .SetEase(Ease.InOutQuad)
             .OnComplete(
               () =>
               {
                 GameCleaner.Clean();
                 if (OnMovedToNewPot != null)
                 {
                   OnMovedToNewPot(this, EventArgs.Empty);
                 }
               });
    }
  }
}
