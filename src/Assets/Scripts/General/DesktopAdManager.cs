/*
 * On desktop builds outside the editor, shows the mobile-store link button and, at times, the
 * store panel; on other platforms both are hidden.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
 internal class DesktopAdManager : MonoBehaviour
 {
  public DesktopStoreLinkPanel DesktopStoreLinkPanel;
  public Button AndroidLinkButton;

  /// <summary>
  /// Static, so it stays set across scene loads for the rest of the run; the panel shows at most
  /// once per run.
  /// </summary>
  private static bool _wasShown;

  public void Awake()
  {
   if (!Helper.IsOnDesktopPlatform() || Helper.IsOnEditor())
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
    string key = "DidShowMobileStoreAd";
    // The panel shows if it has not appeared this run and either the saved flag is missing or 0,
    // or a 50% roll succeeds (Random.Range(0, 2) returns 0 or 1).
    if (!_wasShown &&
     (!PlayerPrefs.HasKey(key) ||
      PlayerPrefs.GetInt(key) == 0 ||
      Random.Range(0, 2) == 0))
    {
     PlayerPrefs.SetInt(key, 1);
     DesktopStoreLinkPanel.gameObject.SetActive(true);
     _wasShown = true;
    }
    else
    {
     DesktopStoreLinkPanel.gameObject.SetActive(false);
    }
   }
  }
 }
}
