/*
 * Sends a "scoreShared" event the first time the share button is clicked outside debug builds,
 * then removes its listener and deactivates its object. On desktop it never subscribes, so clicks
 * are not reported.
 */
using Assets.Scripts.Game;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

namespace Assets.Scripts.Analytics
{
    class ShareAnalyticsReporter : MonoBehaviour
    {
        public Button ShareButton;

        public void Awake()
        {
            if (Common.Helper.IsOnDesktopPlatform())
            {
                return;
            }

            ShareButton.onClick.AddListener(OnShareButtonClicked);
        }

        private void OnShareButtonClicked()
        {
            ShareButton.onClick.RemoveListener(OnShareButtonClicked);
            if (!Debug.isDebugBuild)
            {
                UnityEngine.Analytics.Analytics.CustomEvent("scoreShared", null);
            }
            gameObject.SetActive(false);
        }
    }
}
