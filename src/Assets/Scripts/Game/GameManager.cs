/*
 * Runs the level loop: each won level moves the camera one screen width to the right, onto a new
 * stove and pot, and any loss or quit ends the game. When popcorn spawning finishes, level
 * detection starts on the active pot and popping starts on the current stove. LevelFinished then
 * either records the fill and advances, or calls EndGame. Pots and popcorns from earlier levels
 * stay in lists until they leave the camera's view, and then they are destroyed. EndGame takes
 * effect at most once, guarded by IsGameOver, and reports a GameResult through the GameOver event.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.General;
using Assets.Scripts.GameOver;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
    class GameManager : GameManagerBase
    {
        public Button RetryBtn;
        public Button BackBtn;
        public StovePopcornLinker StovePopcornLinker;

        public ScoreManager ScoreManager;
        public PotSpawner PotSpawner;
        public LevelEvaluationManager LevelEvaluationManager;
        public BackgroundManager BackgroundManager;
        public StoveManager StoveManager;
        public PopcornPopper PopcornPopper;
        public WhiteFlash WhiteFlash;

        public bool IsGameOver { get; private set; }
        public event System.EventHandler SwitchedToNewLevel;
        public event System.EventHandler<GameOverEventArgs> GameOver;

        public float CameraTransitionDuration = 0.3f;
        /// <summary>
        /// Pots from finished levels that may still be on screen; RemoveObjectsNotInSight removes
        /// each one once it is out of view.
        /// </summary>
        private readonly List<Pot> _prevPots = new List<Pot>(20);
        private GameResult _gameResult;
        /// <summary>
        /// The current count resets to zero on any non-perfect fill, while the longest keeps the
        /// maximum reached.
        /// </summary>
        private int _currentPerfectStreakCounter;
        private int _longestRecordedPerfectStreak;
        /// <summary>
        /// Stops Escape from opening a second quit dialog while one is showing; the dialog callback
        /// clears it.
        /// </summary>
        private bool _isQuitDialogOpen;
        /// <summary>
        /// Popcorns handed over from finished levels, culled by RemoveObjectsNotInSight once off
        /// screen.
        /// </summary>
        private List<Popcorn> _prevLevelPopcorns;
        private Stove _currentStove;
       
        public void Awake()
        {
            _prevLevelPopcorns = new List<Popcorn>(GlobalConstants.MaxPopcorns);
            _gameResult = new GameResult();

            LevelEvaluationManager.LevelFinished += (sender, args) =>
            {
                ProcessLevelFinished(args);
            };

            // Detection is begun before popping starts on the stove, so the pot is being watched
            // from the first pop.
            PopcornManager.FinishedSpawning += (sender, args) =>
            {
                LevelEvaluationManager.BeginDetection(ActivePot);

                StovePopcornLinker.BeginPoppingProcess(_currentStove);
            };

            // RetryBtn is optional, but BackBtn below is used without a null check and must be
            // assigned.
            if (RetryBtn != null)
            {

                RetryBtn.onClick.AddListener(() =>
                {
                    Click.Instance.Play();
                    EndGame(GameOverReason.Retry);
                });
                // Kept hidden until the level's popcorns have spawned; ProcessLevelFinished hides
                // it again when the level ends.
                RetryBtn.gameObject.SetActive(false);
                PopcornManager.FinishedSpawning += (sender, args) =>
                {
                    RetryBtn.gameObject.SetActive(true);
                };
            }

            BackBtn.onClick.AddListener(() =>
            {
                Click.Instance.Play();
                // EndGame runs before the scene load, so GameOver subscribers get the Quit result
                // first.
                EndGame(GameOverReason.Quit);
                Application.LoadLevel("Main");
            });
        }

        public void OnApplicationQuit()
        {
            // If the game has already ended, the IsGameOver guard in EndGame makes this a no-op.
            EndGame(GameOverReason.Quit);
        }

        public void Start()
        {
            // On this first call ActivePot is null, so the first stove and pot are placed at x =
            // 0.
            GoToNextLevel();
            WhiteFlash.Flash();
        }

        public virtual void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Click.Instance.Play();
                // After game over, Escape goes straight to the main scene without asking.
                if (IsGameOver)
                {
                    Application.LoadLevel("Main");
                    return;
                }
               
                if (_isQuitDialogOpen)
                    return;

                _isQuitDialogOpen = true;
                MessageBoxLauncher.Instance.Show("Quit to main?", MessageBoxButtons.YesNo, result =>
                {
                    _isQuitDialogOpen = false;
                    if (result == DialogResult.Yes)
                    {
                        EndGame(GameOverReason.Quit);
                        Application.LoadLevel("Main");
                    }
                });
            }
        }

        private void EndGame(GameOverReason gameOverReason)
        {
            // Guards against a second result, for example from Back or application quit after a
            // level loss has already ended the game.
            if(IsGameOver)
                return;

            _gameResult.GameOverReason = gameOverReason;
            IsGameOver = true;
            // Stops detection so that no further LevelFinished arrives after the game is over.
            LevelEvaluationManager.Stop();

            if (GameOver != null)
            {
                var popcornModifiers = new List<PopcornModifier>(3);
                if (PopcornManager.AddedLargePopcorn)
                    popcornModifiers.Add(PopcornModifier.LargePopcorn);
                if (PopcornManager.AddedDudPopcorn)
                    popcornModifiers.Add(PopcornModifier.DudPopcorn);

                var cheating = false;
                // When cheating is detected, score, coins, streak, pots filled and popcorns popped
                // are all reported as zero.
                var injectionDetectorManager = FindObjectOfType<InjectionDetectorManager>();
                if (injectionDetectorManager != null && injectionDetectorManager.CheatingDetected)
                {
                    cheating = true;
                }

                // The pot in play at the end is recorded as Failed whatever the reason, including
                // Retry and Quit.
                _gameResult.AddPotFillResult(ActivePot.ID, PotFillResult.Failed);
                _gameResult.GameOverPotID = ActivePot.ID;
                _gameResult.Score = cheating ? 0 : ScoreManager.Score;
                _gameResult.Coins = cheating ? 0 : ScoreManager.Coins;
                _gameResult.GameOverReason = gameOverReason;
                _gameResult.LongestPerfectionStreak = cheating ? 0 : _longestRecordedPerfectStreak;
                _gameResult.GameOverPopcornModifiers = popcornModifiers;
                if (cheating)
                {
                    _gameResult.PotsFilled = 0;
                    _gameResult.PopcornsPopped = 0;
                }

                GameOver(this, new GameOverEventArgs(_gameResult));
            }
        }
        
        private void GoToNextLevel()
        {
            PopcornPopper.StopPopping();

            foreach (var popcorn in PopcornManager.Popcorns)
            {
                popcorn.gameObject.tag = "Untagged";
            }

            if (ActivePot != null)
            {
                foreach (var potCover in ActivePot.PotCovers)
                {
                    if(potCover!=null)
                        potCover.gameObject.tag = "Untagged";
                }
            }

            LevelEvaluationManager.Stop();

            // First level: ActivePot is null, so x = 0. Later: one screen width to the right of
            // the camera, e.g. camera at 20 with width 10 gives 30.
            var nextLevelX = ActivePot == null ?0f: Camera.main.transform.position.x + GlobalConstants.ScreenAreaInUnits.size.x;

            // The range covers both screens during the camera move: from the current left edge to
            // the next right edge, e.g. 15 to 35 for the numbers above.
            BackgroundManager.SetVisibilityRange(Camera.main.transform.position.x - GlobalConstants.ScreenAreaInUnits.size.x / 2,
                nextLevelX+ GlobalConstants.ScreenAreaInUnits.size.x / 2);

            _currentStove = StoveManager.AddNewStove(nextLevelX);

            if (ActivePot != null)
            {
                // The old pot is kept for culling before ActivePot is replaced.
                _prevPots.Add(ActivePot);
            }

            ActivePot = PotSpawner.SpawnNewPot(nextLevelX);
            // The finished level's popcorns are moved into the cull list before Reset, so they can
            // be destroyed later once they are off screen.
            _prevLevelPopcorns.AddRange(PopcornManager.Popcorns);
            PopcornManager.Reset(ActivePot);
           
            // Runs while the camera is still at the old position; the tween's completion runs it
            // again at the new one.
            RemoveObjectsNotInSight();

            Camera.main.transform.DOMoveX(nextLevelX, CameraTransitionDuration).SetEase(Ease.InOutQuad)
                .OnComplete(() =>
                {
                    RemoveObjectsNotInSight();
                    if (SwitchedToNewLevel != null)
                        SwitchedToNewLevel(this, System.EventArgs.Empty);
                });
        }

        private void RemoveObjectsNotInSight()
        {
            var rect = GlobalConstants.ScreenAreaInUnits;
            // The rectangle is recentered on the camera, so it tests against what is on screen
            // now.
            rect.center = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);

            var potsToRemove = new List<Pot>(_prevPots.Count);
            foreach (var prevPot in _prevPots)
            {
                var noCoversVisible = true;
                foreach (var potCover in prevPot.PotCovers)
                {
                        // Each cover outside the view is destroyed on its own, even if its pot is
                        // kept.
                        if (potCover != null)
                        {
                            if (!rect.Contains(potCover.transform.position))
                            {
                                Destroy(potCover.gameObject);
                            }
                            else
                            {
                                noCoversVisible = false;
                            }
                        }
                }

                // A pot is dropped only when none of its covers is inside the view and its bounds
                // no longer touch the view.
                if (noCoversVisible && !rect.Intersects(prevPot.Bounds.bounds))
                    potsToRemove.Add(prevPot);
            }

            // Removal happens in a second pass because changing _prevPots inside its own foreach
            // would throw.
            foreach(var potToRemove in potsToRemove)
            {
                _prevPots.Remove(potToRemove);
                Destroy(potToRemove.gameObject);
            }

            // Each popcorn is treated as a cube of PopcornSize around its position, and is culled
            // only when that cube is fully outside the view.
            var popcornBounds = new Bounds(Vector3.zero, new Vector3(GlobalConstants.PopcornSize, GlobalConstants.PopcornSize, GlobalConstants.PopcornSize));

            var popcornsToRemove = new List<Popcorn>(_prevLevelPopcorns.Count);
            foreach (var prevLevelPopcorn in _prevLevelPopcorns)
            {
                popcornBounds.center = prevLevelPopcorn.transform.position;
                if (!rect.Intersects(popcornBounds))
                {
                    popcornsToRemove.Add(prevLevelPopcorn);
                }
            }

            foreach (var popcornToRemove in popcornsToRemove)
            {
                _prevLevelPopcorns.Remove(popcornToRemove);
                Destroy(popcornToRemove.gameObject);
            }

            popcornsToRemove.Clear();
        }
        
        private void ProcessLevelFinished(LevelEvaluationResultEventArgs levelEvaluationResultEventArgs)
        {
            // Results that arrive after the game has ended are ignored.
            if(IsGameOver)
                return;

            if (RetryBtn != null)
                RetryBtn.gameObject.SetActive(false);
            var levelEvaluation = ScoreManager.EvaluateLevelScore(levelEvaluationResultEventArgs);

            if (levelEvaluationResultEventArgs.IsLevelWon)
            {
                // Popped popcorns are counted only on won levels.
                foreach (var popcorn in PopcornManager.Popcorns)
                {
                    if (popcorn.IsPopped)
                        _gameResult.PopcornsPopped++;
                }

                _gameResult.PotsFilled++;
              
                // Example: perfect, perfect, filled, perfect gives a current streak of 1 and a
                // longest streak of 2.
                if (levelEvaluation.IsPerfectFill)
                {
                    _currentPerfectStreakCounter++;
                    _longestRecordedPerfectStreak = System.Math.Max(_longestRecordedPerfectStreak, _currentPerfectStreakCounter);
                    _gameResult.AddPotFillResult(ActivePot.ID, PotFillResult.Perfected);
                         
                }
                else
                {
                    _currentPerfectStreakCounter = 0;
                    _gameResult.AddPotFillResult(ActivePot.ID, PotFillResult.Filled);
                }

                GoToNextLevel();
            }
            else
            {

                // A lost level ends the game with the reason supplied by the evaluation.
                EndGame(levelEvaluationResultEventArgs.GameOverReason);
            }
        }
    }
}
