/*
 * Keeps one persistent Google Play Games controller alive on Android. The first load of the main
 * scene activates the platform and signs in automatically, unless a failed sign-in was recorded in
 * PlayerPrefs. A successful sign-in clears that record and uploads the checkpoint high score and
 * statistics.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using GooglePlayGames;
using UnityEngine;

namespace Assets.Scripts.GoogleGameServices
{
 internal class GoogleGSController : MonoBehaviour
 {
  public static GoogleGSController Instance { get; private set; }

  private bool _isAuthenticating;
  private bool _initialized;

  public void Awake()
  {
   // Any later copy, and any copy off Android, destroys itself, so Instance keeps pointing at the
   // first one.
   if (Helper.IsOnAndroid() && Instance == null)
   {
    Instance = this;
    DontDestroyOnLoad(gameObject);
   }
   else
   {
    Destroy(gameObject);
   }
  }

  public void OnLevelWasLoaded(int level)
  {
   // _initialized limits this to the first main-scene load of the process.
   if (!_initialized
    && GameHelper.GetSceneNameFromIndex(level) == Scene.Main)
   {
    _initialized = true;

    PlayGamesPlatform.Activate();
    if (!PlayerPrefs.HasKey("GoogleGSDismissed"))
    {
     Authenticate();
    }
   }
  }

  public void Authenticate(Action<bool> callback = null)
  {
   // Only one sign-in runs at a time; when already signed in or a sign-in is pending, the callback
   // gets false straight away.
   if (!PlayGamesPlatform.Instance.IsAuthenticated() && !_isAuthenticating)
   {
    _isAuthenticating = true;

    PlayGamesPlatform.Instance.Authenticate(success =>
    {
     _isAuthenticating = false;
     if (success)
     {
      if (PlayerPrefs.HasKey("GoogleGSDismissed"))
      {
       PlayerPrefs.DeleteKey("GoogleGSDismissed");
      }
      ReportAllPlayerData();
     }
     else
     {
      // Failure sets the dismissed flag, which skips the automatic sign-in on later launches; a
      // direct Authenticate call still tries.
      PlayerPrefs.SetInt("GoogleGSDismissed", 1);
     }

     if (callback != null)
     {
      callback(success);
     }
    });
   }
   else
    if (callback != null)
   {
    callback(false);
   }
  }

  public void ReportAllPlayerData()
  {
   if (!PlayGamesPlatform.Instance.IsAuthenticated())
   {
    return;
   }

   // Reads the data fresh from disk; the statistic counters are cast to int for the reporting
   // helpers.
   var playerData
    = PlayerManager.Instance.GetPlayerDataFromDisk();

   GoogleGSHelper.ReportCheckpointScore(playerData.CheckpointHighScore);
   GoogleGSHelper.ReportTotalPotsFilled((int)playerData.GameStatistics.PotsFilled);
   GoogleGSHelper.ReportLongestPerfectStreak((int)playerData.GameStatistics.LongestPerfectionStreak);
  }
 }
}
