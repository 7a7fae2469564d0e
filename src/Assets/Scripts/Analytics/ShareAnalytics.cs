/*
 * Sends one scoreShared event on the first share-button click in release builds. It then removes
 * its listener and deactivates itself, so later clicks send nothing.
 */
using System.Collections.Generic;
using Assets.Scripts.Data;
using UnityEngine.UI;

namespace Assets.Scripts.Analytics
{
    using UnityEngine;

    internal class ShareAnalytics : MonoBehaviour
    {
        public Button ShareButton;
        public void Awake()
        {
            // In debug or editor runs no listener is attached, so the click handler never runs
            // there.
            if (!Debug.isDebugBuild && !Application.isEditor)
            {
                Debug.Log("Share analytics is enabled");
                ShareButton.onClick.AddListener(OnShareButtonClicked);
            }
            else
            {
                Debug.Log("Share analytics is disabled");
            }
        }

        private void OnShareButtonClicked()
        {
            // The listener is removed first, so the handler runs at most once even if the object
            // were reactivated.
            ShareButton.onClick.RemoveListener(OnShareButtonClicked);

            if (!Debug.isDebugBuild)
            {
                var customEvent = new Dictionary<string, object>
                {
                    { "versionName", GlobalConstants.VersionName },
                    { "versionCode", GlobalConstants.VersionCode }
                };

                UnityEngine.Analytics.Analytics.CustomEvent("scoreShared", customEvent);
            }

            gameObject.SetActive(false);
        }
    }
}
