/*
 * Runs arcade mode: each passed fill moves on to a new pot, and the first failed fill ends the
 * game. Awake wires the fill evaluation and popcorn spawning events, Start enters Playing and
 * requests the first pot, and ProcessLevelFinished scores each fill and chooses between the next
 * pot and game over. The OnPreGameOver override builds the ArcadeGameResult that GetResult
 * returns; the result stays null until then.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine.SceneManagement;
using Scene = Assets.Scripts.Game.Scene;

namespace Assets.Scripts.ArcadeUtils
{
    using UnityEngine;
    using UnityEngine.UI;

    internal class ArcadeGameManager : GameManagerBase
    {
        public Button RetryBtn;
        public StovePopcornLinker StovePopcornLinker;
        public ScoreManager ScoreManager;
        public ScoreGameOverPanel GameOverPanel;
        public GameObject GameUI;

        private ArcadeGameResult _gameResult;

        public override void Awake()
        {
            base.Awake();
            FillEvaluationManager.LevelFinished += (sender, args) => ProcessLevelFinished(args);
            // Fill detection on the active pot and popping on the current stove both begin only
            // once popcorn spawning has finished.
            PopcornManager.FinishedSpawning += (sender, args) =>
            {
                FillEvaluationManager.BeginDetection(ActivePotManager.Pot);
                StovePopcornLinker.BeginPoppingProcess(CurrentStove);
            };
            
            // RetryBtn is optional. When present, it is shown after spawning finishes and hidden
            // again when each fill is evaluated, so it can be pressed only between those two
            // events.
            if (RetryBtn != null)
            {
                RetryBtn.onClick.AddListener(() =>
                {
                    Click.Instance.Play();
                    // Retry ends the game with no fill result, and OnPreGameOver then skips the
                    // game-over panel.
                    EndGame(GameOverReason.Retry, null);
                });

                RetryBtn.gameObject.SetActive(false);
                PopcornManager.FinishedSpawning += (sender, args) =>
                {
                    RetryBtn.gameObject.SetActive(true);
                };
            }

        }

        public void Start()
        {
            GeneralState = GameManagerState.Playing;
            GoToNextPot();
        }

        public ArcadeGameResult GetResult()
        {
            return _gameResult;
        }

        protected override void OnPreGameOver(GameOverEventArgs args)
        {
            _gameResult = new ArcadeGameResult();

            // When cheating was detected, the result keeps score 0 and is not submitted.
            if (!args.WasCheatingDetected)
            {
                _gameResult.Score = ScoreManager.Score;
                // The comparison is strict, so equalling the stored ghost high score does not
                // count as a new high score.
                _gameResult.IsHighScore = ScoreManager.Score >
                        PlayerManager.Instance.CachedPlayerDataCopy.GhostHighScore;

                PlayerManager.Instance.SubmitGhostGameResult(_gameResult);
            }

            if (args.GameOverReason != GameOverReason.Retry)
            {
                GameUI.SetActive(false);
                GameOverPanel.Appear(_gameResult.Score, _gameResult.IsHighScore, args.LastFillResult);
            }
        }

        protected override void HandleBackButton()
        {
            // With no score yet there is nothing to lose, so it leaves without asking.
            if (ScoreManager.Score == 0)
            {
                SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
            }
            else
            {
                MessageBoxLauncher.Instance.Show("Quit to main?", MessageBoxButtons.YesNo, result =>
                {
                    if (result == DialogResult.Positive)
                    {
                        EndGame(GameOverReason.Quit, null);

                        SceneManager.LoadScene(GameHelper.GetSceneIndexFromName(Scene.Main));
                    }
                }, MessageBoxButtonOrder.NegativePositive);
            }
        }

        private void ProcessLevelFinished(FillEvaluationResultEventArgs fillEvaluationResultEventArgs)
        {
            // Evaluations that arrive after game over are ignored, so no score or stats are added
            // then.
            if (GeneralState == GameManagerState.GameOver)
            {
                return;
            }

            if (RetryBtn != null)
                RetryBtn.gameObject.SetActive(false);
            ScoreManager.EvaluateLevelScore(fillEvaluationResultEventArgs);
            GameStatsTracker.ProcessLevelFinished(fillEvaluationResultEventArgs);
            if (fillEvaluationResultEventArgs.DidPassEvaluation)
            {
                GoToNextPot();
            }
            else
            {
                EndGame(GameOverReason.Fail, fillEvaluationResultEventArgs);
            }
        }
    }

    public class ArcadeGameResult
    {
        public int Score;
        public bool IsHighScore;
    }
}
