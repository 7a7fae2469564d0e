/*
 * On Android devices outside the editor, reports the arcade score to Google Play Games when a game
 * ends, unless that game was flagged for cheating; elsewhere it destroys its own GameObject.
 */
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.GoogleGameServices
{
 internal class GoogleGSArcadeReporter : MonoBehaviour
 {
  public ArcadeGameManager ArcadeGameManager;

  public void Awake()
  {
   if (Helper.IsOnAndroid() && !Helper.IsOnEditor())
   {
    ArcadeGameManager.OnGameOver += OnGameOver;
   }
   else
   {
    Destroy(gameObject);
   }
  }

  private void OnGameOver(object sender, GameOverEventArgs args)
  {
   if (!args.WasCheatingDetected)
   {
    GoogleGSHelper.ReportScore(ArcadeGameManager.GetResult().Score);
   }
  }
 }
}
