/*
 * On desktop builds outside the editor, shows a button that opens the mobile store page and shows
 * the store link panel only on the first run. Everywhere else both are hidden.
 */
using Assets.Scripts.Game;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
    class WebPlayerAdManager : MonoBehaviour
    {
        public DesktopStoreLinkPanel DesktopStoreLinkPanel;

        public Button AndroidLinkButton;

        public void Awake()
        {
            if (!Common.Helper.IsOnDesktopPlatform() || Common.Helper.IsOnEditor())
            {
                DesktopStoreLinkPanel.gameObject.SetActive(false);
                AndroidLinkButton.gameObject.SetActive(false);
            }
            else
            {
                AndroidLinkButton.gameObject.SetActive(true);
                AndroidLinkButton.onClick.AddListener(() =>
                {
                    Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.popcornchef");
                });

                const string showedDesktopWarningPrefKey = "DidShowMobileStoreAd";
                // A missing key and a stored 0 both count as not yet shown. The flag is written
                // before the panel appears, so the panel shows once per PlayerPrefs store.
                if (!PlayerPrefs.HasKey(showedDesktopWarningPrefKey) ||
                    PlayerPrefs.GetInt(showedDesktopWarningPrefKey) == 0)
                {
                    PlayerPrefs.SetInt(showedDesktopWarningPrefKey, 1);
                    DesktopStoreLinkPanel.gameObject.SetActive(true);
                }
                else
                {
                    DesktopStoreLinkPanel.gameObject.SetActive(false);
                }
            }
        }
    }
}
