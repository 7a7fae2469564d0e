/*
 * Awake destroys this GameObject as soon as it wakes; the class also holds callbacks for social
 * sign-in and achievement loading.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Assets.Scripts.GameCenterUtils
{
 internal class GameCenterController : MonoBehaviour
 {
  public void Awake()
  {
   Destroy(gameObject);
  }

  /// <summary>
  /// Authentication callback: on success it reads player data from disk and then requests
  /// achievements, which arrive in ProcessLoadedAchievements; on failure it only logs.
  /// </summary>
  private void ProcessAuthentication(bool success)
  {
   if (success)
   {
    Debug.Log("Authenticated, checking achievements");

    PlayerManager.Instance.GetPlayerDataFromDisk();

    Social.LoadAchievements(ProcessLoadedAchievements);
   }
   else
   {
    Debug.Log("Failed to authenticate");
   }
  }

  void ProcessLoadedAchievements(IAchievement[] achievements)
  {
   // A null array and an empty array are both logged as the error case.
   if (achievements == null || achievements.Length == 0)
   {
    Debug.Log("Error: no achievements found");
   }
   else
   {
    Debug.Log("Got "
     + achievements.Length + " achievements");
   }
  }
 }
}
