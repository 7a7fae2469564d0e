/*
 * Listens for the arcade game manager's game-over event and shows the arcade game-over panel. It
 * fetches the round result, re-enables the game canvas, shows the panel and then starts the
 * camera's game-over effects. Awake hides the panel, so this handler is the only path here that
 * shows it. A failed round gets a loss line built from the last fill's fail reason; other non-quit
 * reasons show the panel with no loss line.
 */
using System;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.SkinUtils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ArcadeUtils
{
    /// <summary>
    /// Shows the arcade game-over panel with a loss reason once a round ends in anything but
    /// a quit.
    /// </summary>
    internal class ArcadeGameOverManager : MonoBehaviour
    {
        public ArcadeGameManager ArcadeGameManager;
        public ArcadeGameOverPanel ArcadeGameOverPanel;
        public GameCamera GameCamera;
        public Canvas GameCanvas;

        private ArcadeGameResult _gameResult;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
        public void Awake()
        {
            ArcadeGameOverPanel.gameObject.SetActive(false);
            ArcadeGameManager.OnGameOver += (sender, args) =>
            {
                // A null result ends the handler early, so a round without a result shows neither
                // the panel nor the effects.
                _gameResult = ArcadeGameManager.GetResult();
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
                        // Without a last fill result the footer stays empty even for a failed
                        // round.
                        if (args.LastFillResult != null)
                        {
                            switch (args.LastFillResult.FillFailReason)
                            {
                                case FillFailReason.Underfill:
                                    lossDescription = "Not enough popcorn";
                                    break;
                                case FillFailReason.Overfill:
                                    lossDescription = "Too much waste";
                                    break;
                                default:
                                    // Any fail reason other than Underfill or Overfill throws
                                    // inside the handler, so the panel and the camera effects are
                                    // skipped.
                                    throw new ArgumentOutOfRangeException();
                            }
                        }

                        ArcadeGameOverPanel.Appear(_gameResult, lossDescription);
                    }
                    else
                    {
                        ArcadeGameOverPanel.Appear(_gameResult);
                    }

                    // The effects start only after the panel has been told to appear.
                    GameCamera.InitiateGameOverEffects();
                }
            };
        }
        #endregion
    }
}
