/*
 * Shows a logout button only while the player is signed in to Google Play Games. On Android,
 * enabling the object starts a coroutine that checks the sign-in state once a second and shows or
 * hides the button to match.
 */
using System.Collections;
using Assets.Scripts.Common;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GoogleGameServices
{
 internal class GoogleGSLogoutBtn : MonoBehaviour
 {
  public Button LogoutButton;

  public void Awake()
  {
   LogoutButton.onClick.AddListener(LogoutBtnOnClick);
  }

  public void OnEnable()
  {
   if (Helper.IsOnAndroid())
   {
    StartCoroutine("UpdateLogoutBtnVisibility");
   }
  }

  public void OnDisable()
  {
   if (Helper.IsOnAndroid())
   {
    // A disabled component keeps its coroutines running, so the polling loop is stopped by the
    // name it was started with.
    StopCoroutine("UpdateLogoutBtnVisibility");
   }
  }

  private void LogoutBtnOnClick()
  {
   Click.Instance.Play();
   if (PlayGamesPlatform.Instance.IsAuthenticated())
   {
    PlayGamesPlatform.Instance.SignOut();
    // Hides the button at once rather than waiting up to a second for the next poll.
    LogoutButton.gameObject.SetActive(false);
   }
  }

  private IEnumerator UpdateLogoutBtnVisibility()
  {
   while (true)
   {
    // Loops until OnDisable stops it by name.
    LogoutButton.gameObject.SetActive(PlayGamesPlatform.Instance.IsAuthenticated());

    yield return new WaitForSeconds(1);
   }
  }
 }
}
