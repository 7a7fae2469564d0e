/*
 * On an iOS device outside the editor, subscribes to the arcade game manager's game-over event; on
 * any other platform or in the editor it destroys its own GameObject.
 */
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.GameCenterUtils
{
 internal class GameCenterArcadeReporter : MonoBehaviour
 {
  public ArcadeGameManager ArcadeGameManager;

  public void Awake()
  {
   if (Helper.IsOniOS() && !Helper.IsOnEditor())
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
  }
 }
}
