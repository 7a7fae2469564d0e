/*
 * On an Android device, forwards each game-over score to the leaderboard. In the editor or on
 * other platforms it deactivates its own object and does nothing.
 */
using Assets.Scripts.Game;
using Assets.Scripts.GameOver;
using GooglePlayGames;
using UnityEngine;

namespace Assets.Scripts.GoogleGameServices
{
    class GoogleGSGame : MonoBehaviour
    {
        public GameManager GameManager;

        public void Awake()
        {
            if (GameHelper.IsOnAndroid() && !GameHelper.IsOnEditor())
            {
                GameManager.GameOver += GameManagerOnGameOver;
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void GameManagerOnGameOver(object sender, GameOverEventArgs e)
        {
            GoogleGSHelper.ReportScore(e.GameResult.Score);
        }
    }
}
