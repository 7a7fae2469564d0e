/*
 * A row asking the player to rate the app. Initialize shows it only if they have not rated yet and
 * either beat their high score with 5 or more points, or have 30 or more total points and win a
 * one-in-three roll. A click with internet access marks the app rated, opens the rating page and
 * hides the row; without access a message box is shown.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.General;
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.GameOverRowUtils
{
    class RateOfferRow : OfferRow, IGameOverRow
    {
        public void Initialize(GameResult gameResult)
        {
            if (!GlobalSettings.Rated 
                && ((gameResult.IsHighScore && gameResult.Score >= 5) || (PlayerManager.Instance.CachedPlayerDataCopy.GameStatistics.TotalPoints >= 30  && Random.Range(0, 3) == 0)))
            {
                gameObject.SetActive(true);
                OfferButton.Button.onClick.AddListener(() =>
                {
                    Click.Instance.Play();
                    if (GameHelper.IsInternetAvailable())
                    {
                        GlobalSettings.Rated = true;
                        GameHelper.LaunchAppRate();
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        MessageBoxLauncher.Instance.Show(GlobalConstants.NoInternetMsg, MessageBoxButtons.OK, null);
                    }
                });
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
