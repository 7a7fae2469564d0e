/*
 * Shows the quit button only on desktop platforms other than the web player and the editor; a
 * click there calls Application.Quit.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
 internal class QuitButtonManager : MonoBehaviour
 {
  public Button QuitButton;

  public void Awake()
  {
   if (!Helper.IsOnDesktopPlatform() || Helper.IsOnWebPlayer() || Helper.IsOnEditor())
   {
    QuitButton.gameObject.SetActive(false);
   }
   else
   {
    QuitButton.gameObject.SetActive(true);
    QuitButton.onClick.AddListener(Application.Quit);
   }
  }
 }
}
