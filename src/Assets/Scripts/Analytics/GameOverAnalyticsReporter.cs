/*
 * Sends game-over analytics on non-desktop platforms. Awake either deactivates the object on
 * desktop or subscribes to the assigned GameManager's GameOver event. The handler builds one
 * detailed "gameOver" event and one score-range event, then deactivates the object. Neither event
 * is sent in debug builds, which include the editor.
 */
using System.Collections.Generic;
using Assets.Scripts.Game;
using Assets.Scripts.GameOver;
using UnityEngine;
using UnityEngine.Analytics;

namespace Assets.Scripts.Analytics
{
    class GameOverAnalyticsReporter : MonoBehaviour
    {
        public GameManager GameManager;

        public void Awake()
        {
            if (GameHelper.IsOnDesktopPlatform())
            {
                gameObject.SetActive(false);
            }
            else
            {
                GameManager.GameOver += GameManagerOnGameOver;
            }
        }

        private void GameManagerOnGameOver(object sender, GameOverEventArgs gameOverEventArgs)
        {
            //report event data for GameOver
            string popcornModifiers = string.Empty;
            // Joins the modifiers with a comma only between items, so three modifiers A, B, C give
            // "A,B,C" and an empty list leaves the empty string.
            for (int index = 0; index < gameOverEventArgs.GameResult.GameOverPopcornModifiers.Count; index++)
            {
                popcornModifiers += gameOverEventArgs.GameResult.GameOverPopcornModifiers[index];

                if (index + 1 < gameOverEventArgs.GameResult.GameOverPopcornModifiers.Count)
                {
                    popcornModifiers += ',';
                }
            }

            if (!Debug.isDebugBuild)
            {
                Analytics.CustomEvent(
                    "gameOver",
                    new Dictionary<string, object>
                    {
                        { "score", gameOverEventArgs.GameResult.Score },
                        { "gameOverReason", gameOverEventArgs.GameResult.GameOverReason.ToString() },
                        { "popcornModifiers", popcornModifiers },
                        { "pot", gameOverEventArgs.GameResult.GameOverPotID },
                        { "popcornPopped", gameOverEventArgs.GameResult.PopcornsPopped },
                        { "potsFilled", gameOverEventArgs.GameResult.PotsFilled },
                        { "perfectStreak", gameOverEventArgs.GameResult.LongestPerfectionStreak }
                    });
            }

            //score individual score events
            int binsStep = 10; //for example we create bins* in the length of 10
            // Scores are capped at 1000 and rounded down to a multiple of 10, so 347 yields the
            // event "scored 340-350" and 2500 yields "scored 1000-1010".
            int potsScoredMax = Mathf.Min(1000, gameOverEventArgs.GameResult.Score); //* bin reports are limited to 1000 for optimization
            int scoreBinStart = potsScoredMax / binsStep * binsStep; //* by limiting it to array bounds and multiplying by steps again

            if (!Debug.isDebugBuild)
            {
                Analytics.CustomEvent(string.Format("scored {0}-{1}", scoreBinStart, scoreBinStart + binsStep),
                    new Dictionary<string, object>());
            }
            // Deactivating only hides this object; the GameOver subscription made in Awake is not
            // removed here.
            gameObject.SetActive(false);
        }
    }
}
