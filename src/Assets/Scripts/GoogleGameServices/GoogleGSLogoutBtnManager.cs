/*
 * Shows a sign-out button only while the player is signed in to Google Play Games, rechecking once
 * a second while enabled. Signing out also sets the "GoogleGSDismissed" preference, which stops
 * GoogleGSLauncher's automatic sign-in until the player presses one of its buttons.
 */
using System.Collections;
using Assets.Scripts.Common;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GoogleGameServices
{
    class GoogleGSLogoutBtnManager : MonoBehaviour
    {
        public Button LogoutButton;

        private Coroutine _visibilityCoroutine;

        public void Awake()
        {
            LogoutButton.onClick.AddListener(LogoutBtnOnClick);
        }

        public void OnEnable()
        {
            _visibilityCoroutine = StartCoroutine(UpdateLogoutBtnVisibility());
        }

        public void OnDisable()
        {
            // Clearing the handle lets a later OnEnable start one fresh polling loop.
            if (_visibilityCoroutine != null)
            {
                StopCoroutine(_visibilityCoroutine);
                _visibilityCoroutine = null;
            }
        }

        private void LogoutBtnOnClick()
        {
            Click.Instance.Play();
            if (PlayGamesPlatform.Instance.IsAuthenticated())
            {
                PlayerPrefs.SetInt("GoogleGSDismissed", 1);
                PlayGamesPlatform.Instance.SignOut();
                // Hidden at once instead of waiting up to a second for the next poll.
                LogoutButton.gameObject.SetActive(false);
            }
        }

        private IEnumerator UpdateLogoutBtnVisibility()
        {
            while (true)
            {
                LogoutButton.gameObject.SetActive(PlayGamesPlatform.Instance.IsAuthenticated());
                yield return new WaitForSeconds(1);
            }
        }
    }
}
