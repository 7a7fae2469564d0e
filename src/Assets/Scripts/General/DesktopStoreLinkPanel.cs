/*
 * Wires the desktop store panel's buttons: the close button plays a click and hides the panel, and
 * the link button opens the Android store page.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
 internal class DesktopStoreLinkPanel : MonoBehaviour
 {
  public Button CloseButton;
  public Button AndroidLinkButton;

  public void Awake()
  {
   CloseButton.onClick.AddListener(() =>
   {
    Click.Instance.Play();
    gameObject.SetActive(false);
   });
   AndroidLinkButton.onClick.AddListener(() =>
   {
    Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.popcornchef");
   });
  }
 }
}
