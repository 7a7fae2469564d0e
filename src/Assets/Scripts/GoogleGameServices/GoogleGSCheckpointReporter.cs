/*
 * In Android builds that are not debug builds, pushes all stored player statistics to Google Play
 * Games after each checkpoint game not flagged for cheating. Other builds destroy the GameObject
 * at once. The report goes through the GoogleGSController singleton.
 */
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using Assets.Scripts.GameOverUtils;
using UnityEngine;
using GameOverEventArgs = Assets.Scripts.Game.GameOverEventArgs;

namespace Assets.Scripts.GoogleGameServices
{
 internal class GoogleGSCheckpointReporter : MonoBehaviour
 {
  public CheckpointGameManager GameManager;

  public void Awake()
  {
   if (Helper.IsOnAndroid() && !Debug.isDebugBuild)
   {
    GameManager.OnGameOver += OnGameOver;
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
    GoogleGSController.Instance.ReportAllPlayerData();
   }
  }
 }
}
