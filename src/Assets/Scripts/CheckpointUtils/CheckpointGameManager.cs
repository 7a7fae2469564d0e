/*
 * Runs one checkpoint-mode session as a small state machine. Start records the starting score and
 * enters pot switching. Moving to a new pot leads to spawning, the end of spawning leads to
 * detection, and a finished fill leads to evaluation. Evaluation either loops back to a new pot or
 * goes to revive, and revive either resumes at a new pot or ends the game. OnPreGameOver builds
 * the result and moves to the game-over state. The switching, spawning and detecting states add
 * their event handler in Activate and remove it in Deactivate, and each state reaches shared data
 * through the manager it was built with.
 */
using System;
using Assets.Scripts.Ads;
using Assets.Scripts.Common;
using Assets.Scripts.CheckpointReviveUtils;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.GameMessageUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointUtils
{
    internal class CheckpointGameManager : GameManagerBase
    {
        public Button RetryBtn;
        public StovePopcornLinker StovePopcornLinker;
        public TouchDetector TouchDetector;
        public ScoreManager ScoreManager;
        public CheckpointManager CheckpointManager;
        public ReviveManager ReviveManager;
        public ReviveActivatedMessage ReviveActivatedMsgPrefab;
        public CheckpointReviveScreen ReviveScreenPrefab;
        public GameMessageManager GameMessageManager;
        public ScoreGameOverPanel GameOverPanel;
        public GameObject GameUI;

        /// <summary>
        /// Set once per run after a finished revive ad or a spent banked revive; while true no
        /// further revive is offered.
        /// </summary>
        public bool RevivedActivated { get; private set; }
        /// <summary>
        /// Checkpoint index current when a revive was taken, recorded from CheckpointManager when a
        /// revive ad finishes or a banked revive is spent.
        /// </summary>
        public int ReviveCheckpointIndex { get; private set; }

        /// <summary>
        /// Holds the current state, and the states change it through this field; passing a value to
        /// SetState hands it to the next state's Activate.
        /// </summary>
        private StateManager<IState> _stateManager = new StateManager<IState>();
        private StateDetecting _stateDetecting;
        private StateEvaluating _stateEvaluating;
        private StateSpawning _stateSpawning;
        private StateSwitchingToPot _stateSwitchingToPot;
        private StateRevive _stateRevive;
        private StateGameOver _stateGameOver;
        
        /// <summary>
        /// Stays null until OnPreGameOver, so GetResult returns null while the game is still
        /// running.
        /// </summary>
        private CheckpointGameResult _gameResult;

        /// <summary>
        /// Start runs after the Awake of every object present when the scene loads, so this reads
        /// the checkpoint base score that CheckpointManager.Awake set, and points gained this run
        /// are Score minus this value.
        /// </summary>
        private int _startScore;

        public override void Awake()
        {
            base.Awake();

            _stateDetecting = new StateDetecting(this);
            _stateEvaluating = new StateEvaluating(this);
            _stateSpawning = new StateSpawning(this);
            _stateSwitchingToPot = new StateSwitchingToPot(this);
            _stateRevive = new StateRevive(this);
            _stateGameOver = new StateGameOver(this);

            if (RetryBtn != null)
            {
                // While playing outside the revive state, retry goes through revive with no fill
                // result, so the banked-revive branch is skipped and retry can only lead to an ad
                // offer or a Fail ending; otherwise the game ends with reason Retry.
                RetryBtn.onClick.AddListener(() =>
                {
                    Click.Instance.Play();

                    if (GeneralState == GameManagerState.Playing && _stateManager.CurrentState != _stateRevive)
                        _stateManager.SetState(_stateRevive);
                    else
                        EndGame(GameOverReason.Retry);
                });

                // The button stays hidden until popcorn finishes spawning; StateEvaluating hides
                // it again at each level's end.
                RetryBtn.gameObject.SetActive(false);
                
                PopcornManager.FinishedSpawning += (sender, args) => { RetryBtn.gameObject.SetActive(true); };
            }
        }

        public void Start()
        {
            _startScore = ScoreManager.Score;

            GeneralState = GameManagerState.Playing;
            // A run always begins by moving to a pot, which drives the rest of the cycle.
            _stateManager.SetState(_stateSwitchingToPot);
        }

        public CheckpointGameResult GetResult()
        {
            return _gameResult;
        }

        protected override void OnPreGameOver(GameOverEventArgs args)
        {
            _gameResult = new CheckpointGameResult();
            _gameResult.StartScore = _startScore;
            _gameResult.Score = ScoreManager.Score;
            // The comparison is strict, so a score that equals the old high score is not a high
            // score; it is worked out before this run's score is submitted.
            _gameResult.IsHighScore = ScoreManager.Score > PlayerManager.Instance.CachedPlayerDataCopy.CheckpointHighScore;
            
            PlayerManager.Instance.SubmitCheckpointGameResult(ScoreManager.Score);

            // The guard keeps a repeated game-over call from re-activating the game-over state.
            if (_stateManager.CurrentState != _stateGameOver)
                _stateManager.SetState(_stateGameOver, args);
        }

        protected override void HandleBackButton()
        {
            // With no points gained since Start, back leaves at once without ending the game;
            // otherwise the player must confirm, and EndGame(Quit) runs before the main scene
            // loads.
            if (ScoreManager.Score - _startScore == 0)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
            }
            else
            {
                MessageBoxLauncher.Instance.Show("Quit to main?", MessageBoxButtons.YesNo, result =>
                {
                    if (result == DialogResult.Positive)
                    {
                        EndGame(GameOverReason.Quit);
                        UnityEngine.SceneManagement.SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
                    }
                }, MessageBoxButtonOrder.NegativePositive);
            }
        }

        private class StateDetecting : IState
        {
            private CheckpointGameManager _gameManager;

            public StateDetecting(CheckpointGameManager gameManager)
            {
                _gameManager = gameManager;
            }

            public void Activate(object obj)
            {
                // The handler is added before detection and popping begin, so it is in place
                // whenever the level finishes.
                _gameManager.FillEvaluationManager.LevelFinished += FillEvaluationManagerOnFillFinished;

                _gameManager.FillEvaluationManager.BeginDetection(_gameManager.ActivePotManager.Pot);
                _gameManager.StovePopcornLinker.BeginPoppingProcess(_gameManager.CurrentStove);
            }

            public void Deactivate()
            {
                _gameManager.FillEvaluationManager.LevelFinished -= FillEvaluationManagerOnFillFinished;
            }

            private void FillEvaluationManagerOnFillFinished(object sender, FillEvaluationResultEventArgs args)
            {
                // The fill result is forwarded so evaluation can score it.
                _gameManager._stateManager.SetState(_gameManager._stateEvaluating, args);
            }
        }

        private class StateEvaluating : IState
        {
            private readonly CheckpointGameManager _gameManager;

            public StateEvaluating(CheckpointGameManager gameManager)
            {
                _gameManager = gameManager;
            }

            public void Activate(object obj)
            {
                // A level that finishes after the game has already ended, by quit or retry, is
                // ignored.
                if (_gameManager.GeneralState == GameManagerState.GameOver)
                    return;

                // The as cast yields null for anything that is not a fill result; null is still
                // passed to scoring and stats and is then treated as a failed fill.
                FillEvaluationResultEventArgs fillResult = obj as FillEvaluationResultEventArgs;

                if (_gameManager.RetryBtn != null)
                    _gameManager.RetryBtn.gameObject.SetActive(false);

                _gameManager.ScoreManager.EvaluateLevelScore(fillResult);

                _gameManager.GameStatsTracker.ProcessLevelFinished(fillResult);

                // A pass moves on to the next pot; a failure or a missing result goes to revive
                // with the result, which is needed for a banked revive.
                if (fillResult != null && fillResult.DidPassEvaluation)
                    _gameManager._stateManager.SetState(_gameManager._stateSwitchingToPot);
                else
                {
                    _gameManager._stateManager.SetState(_gameManager._stateRevive, fillResult);
                }
            }

            public void Deactivate()
            {
            }
        }

        private class StateGameOver : IState
        {
            private CheckpointGameManager _gameManager;

            public StateGameOver(CheckpointGameManager gameManager)
            {
                _gameManager = gameManager;
            }

            public void Activate(object obj)
            {
                // The direct cast requires GameOverEventArgs, which OnPreGameOver supplies.
                GameOverEventArgs args = (GameOverEventArgs)obj;
                // A retry keeps the game UI and shows no panel.
                if (args.GameOverReason != GameOverReason.Retry)
                {
                    _gameManager.GameUI.SetActive(false);

                    CheckpointGameResult result = _gameManager.GetResult();
                    // The panel gets points gained this run; for example StartScore 500 and Score
                    // 730 show 230.
                    _gameManager.GameOverPanel.Appear(result.Score - result.StartScore, result.IsHighScore, args.LastFillResult);
                }
            }

            public void Deactivate()
            {
            }
        }

        private class StateRevive : IState
        {
            private CheckpointGameManager _gameManager;

            private FillEvaluationResultEventArgs _fillEvaluationResult;

            public StateRevive(CheckpointGameManager gameManager)
            {
                _gameManager = gameManager;
            }

            public void Activate(object obj)
            {
                // This is null when revive is entered from the retry button.
                _fillEvaluationResult = obj as FillEvaluationResultEventArgs;

                // Fill evaluation is stopped so it cannot finish again while the revive choice is
                // pending.
                _gameManager.FillEvaluationManager.Stop();

                // A revive banked from an earlier game over is spent on a failed fill, once a run,
                // as if its video had just been watched.
                if (_fillEvaluationResult != null && !_gameManager.RevivedActivated && _gameManager.ReviveManager.ActivateRevive())
                {
                    // The same close handler is reused with a Finished result, so a banked revive
                    // takes the identical resume path.
                    ReviveScreenOnOnClosed(this, new ReviveAdEventArgs(VideoWatchResult.Finished));
                }
                else if (CanOfferRevive())
                {
                    var reviveScreen = Instantiate(_gameManager.ReviveScreenPrefab);
                    // The outcome is decided when the revive screen closes.
                    reviveScreen.OnClosed += ReviveScreenOnOnClosed;
                }
                else
                {
                    _gameManager.EndGame(GameOverReason.Fail, _fillEvaluationResult);
                }
            }

            private void ReviveScreenOnOnClosed(object sender, ReviveAdEventArgs reviveAdEventArgs)
            {
                if (reviveAdEventArgs.VideoWatchResult == VideoWatchResult.Finished)
                {
                    // The flag blocks any further revive this run, and the multiplier drops to 1;
                    // the score is kept and play resumes at a new pot.
                    _gameManager.RevivedActivated = true;
                    _gameManager.ReviveCheckpointIndex = _gameManager.CheckpointManager.CurrentCheckpointIndex;
                    _gameManager.ScoreManager.Multiplier = 1;

                    _gameManager.GameMessageManager.ShowMessage(Instantiate(_gameManager.ReviveActivatedMsgPrefab));
                    _gameManager._stateManager.SetState(_gameManager._stateSwitchingToPot);
                }
                else _gameManager.EndGame(GameOverReason.Fail, _fillEvaluationResult);
            }

            public void Deactivate()
            {
            }

            private bool CanOfferRevive()
            {
                // No offer is made after a revive has been used this run, or on platforms other
                // than iOS and Android.
                if (_gameManager.RevivedActivated ||
                    (!Helper.IsOniOS() && !Helper.IsOnAndroid()))
                        return false;

                // check score
                int startCheckpointScore = GameHelper.ConvertCheckpointIndexToScore(_gameManager.CheckpointManager.CurrentCheckpointIndex);
                // An offer needs checkpoint index 1 or more, a ready ad, and progress through the
                // current checkpoint between 20% and 70% of its span; if a checkpoint ran from
                // 1000 to 2000, only scores 1200 through 1700 would qualify.
                int endCheckpointScore = GameHelper.ConvertCheckpointIndexToScore(_gameManager.CheckpointManager.CurrentCheckpointIndex + 1);
                if (_gameManager.CheckpointManager.CurrentCheckpointIndex < 1 ||
                    !VideoAdsManager.Instance.IsAdReady() ||
                    _gameManager.ScoreManager.Score - startCheckpointScore < (endCheckpointScore - startCheckpointScore)*0.2f ||
                    _gameManager.ScoreManager.Score - startCheckpointScore > (endCheckpointScore - startCheckpointScore)*0.7f)
                        return false;

                // The skip chance is 15% up to index 20 and rises linearly to 80% at index 30 and
                // beyond; at index 25, (25-20)/10 = 0.5 gives 47.5, so draws 0 through 47 (48 of
                // 100) skip the offer.
                float chanceToSkip = Mathf.Lerp(15f, 80f, Mathf.Clamp01((_gameManager.CheckpointManager.CurrentCheckpointIndex - 20) / 10f));
                bool skipOffer = UnityEngine.Random.Range(0, 100) < chanceToSkip;

                if (skipOffer)
                    return false;

                return true;
            }
        }

        private class StateSpawning : IState
        {
            private CheckpointGameManager _gameManager;

            public StateSpawning(CheckpointGameManager gameManager)
            {
                _gameManager = gameManager;
            }

            public void Activate(object obj)
            {
                // Spawning only waits; the next pot's popcorn is spawned elsewhere, and this state
                // moves on to detection when spawning ends.
                _gameManager.PopcornManager.FinishedSpawning += PopcornManagerOnFinishedSpawning;
            }

            public void Deactivate()
            {
                _gameManager.PopcornManager.FinishedSpawning -= PopcornManagerOnFinishedSpawning;
            }

            private void PopcornManagerOnFinishedSpawning(object sender, EventArgs eventArgs)
            {
                _gameManager._stateManager.SetState(_gameManager._stateDetecting);
            }
        }

        private class StateSwitchingToPot : IState
        {
            private CheckpointGameManager _gameManager;

            public StateSwitchingToPot(CheckpointGameManager gameManager)
            {
                _gameManager = gameManager;
            }

            public void Activate(object obj)
            {
                // The handler is added before GoToNextPot, so a move that completes during that
                // call is still caught.
                _gameManager.OnMovedToNewPot += OnMovedToNewPot;
                _gameManager.GoToNextPot();
            }

            public void Deactivate()
            {
                _gameManager.OnMovedToNewPot -= OnMovedToNewPot;
            }

            private void OnMovedToNewPot(object sender, EventArgs eventArgs)
            {
                _gameManager._stateManager.SetState(_gameManager._stateSpawning);
            }
        }
    }

    /// <summary>
    /// Snapshot taken at game over; StartScore lets readers work out the points gained this run.
    /// </summary>
    class CheckpointGameResult
    {
        public int StartScore;
        public int Score;
        public bool IsHighScore;
    }
}
