/*
 * In Start, decides whether the rate-the-game offer row is shown and, when it is, wires its button
 * to LaunchRate. The row is hidden on desktop, once the game has been rated, and when no internet
 * is available.
 */
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.GameOverRowUtils;
using UnityEngine;

namespace Assets.Scripts.GameOverUtils
{
 internal class RateOfferRow : RateOfferRowBase
 {
  public GameManagerBase GameManager;

  public void Start()
  {
   if (!Helper.IsOnDesktopPlatform() && !GlobalSettings.Rated
    && Helper.IsInternetAvailable())
   {
    ArcadeGameManager arcadeGameManager = FindObjectOfType<ArcadeGameManager>();
    ArcadeGameResult arcadeGameResult = null;
    if (arcadeGameManager != null)
    {
     arcadeGameResult = arcadeGameManager.GetResult();
    }

    if (arcadeGameManager != null && arcadeGameResult != null)
    {
     // && binds tighter than ||, so the row shows after a high score of at least 5, or else on a
     // one-in-three roll, because Random.Range(0, 3) returns 0, 1 or 2.
     if (arcadeGameResult.IsHighScore && arcadeGameResult.Score >= 5
      || Random.Range(0, 3) == 0)
     {
      gameObject.SetActive(true);
      OfferButton.Button.onClick.AddListener(LaunchRate);
     }
     else
     {
      gameObject.SetActive(false);
     }
    }
    else
     if (Random.Range(0, 3) == 0)
    {
     gameObject.SetActive(true);
     OfferButton.Button.onClick.AddListener(LaunchRate);
    }
    else
    {
     gameObject.SetActive(false);
    }
   }
   else
   {
    gameObject.SetActive(false);
   }
  }
 }
}
