/*
 * Listens for the checkpoint game manager's game-over event and shows the checkpoint game-over
 * panel. It fetches the round result, re-enables the game canvas, shows the panel and starts the
 * camera's game-over effects. Awake hides the panel, so the panel is shown through this handler. A
 * failed round gets a footer line built from the last fill's fail reason; other non-quit reasons
 * show the panel without one.
 */
using System;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointUtils
{
    /// <summary>
    /// Shows the checkpoint game-over panel with a loss reason once a round ends in anything but
    /// a quit.
    /// </summary>
    internal class CheckpointGameOverManager : MonoBehaviour
    {
        public CheckpointGameManager GameManager;
        public CheckpointGameOverPanel GameOverPanel;
        public GameCamera GameCamera;
        public Canvas GameCanvas;

        private CheckpointGameResult _gameResult;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
        public void Awake()
        {
            GameOverPanel.gameObject.SetActive(false);
            GameManager.OnGameOver += (sender, args) =>
            {
                // A null result ends the handler before anything is shown.
                _gameResult = GameManager.GetResult();
                if (_gameResult == null)
                {
                    return; // if it was left game, it doesn't have a result
                }

                // Quit rounds show no game-over panel here.
                if (args.GameOverReason != GameOverReason.Quit)
                {
                    GameCanvas.gameObject.SetActive(true);

                    if (args.GameOverReason == GameOverReason.Fail)
                    {
                        string lossDescription = string.Empty;
                        // A failed round with no last fill result shows an empty footer.
                        if (args.LastFillResult != null)
                        {
                            switch (args.LastFillResult.FillFailReason)
                            {
                                case FillFailReason.Underfill:
                                    lossDescription = "Not enough popcorn";
                                    break;
                                case FillFailReason.Overfill:
                                    lossDescription = "Overfill";
                                    break;
                                default:
                                    // Any fail reason other than Underfill or Overfill throws
                                    // here, which skips both the panel and the camera effects.
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        GameOverPanel.Appear(_gameResult, lossDescription);
                    }
                    else
                    {
                        GameOverPanel.Appear(_gameResult);
                    }

                    // The effects start only after the panel's Appear has run.
                    GameCamera.InitiateGameOverEffects();
                }
            };
        }
        #endregion
    }
}
