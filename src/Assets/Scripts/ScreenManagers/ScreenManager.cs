#region

using Assets.Scripts.Common;
using UnityEngine;

#endregion

namespace Assets.Scripts.ScreenManagers
{
  /// <summary>
  /// Shows one panel of the menu at a time. Switching panels disables the old one and enables the
  /// new one, so each panel's own back-button claim comes and goes with it. Below any panel other
  /// than the home panel this manager holds the back button too, so Escape on a panel without a
  /// handler of its own returns to the home panel.
  /// </summary>
  internal class ScreenManager : MonoBehaviour
  {
    /// <summary>
    /// The panel that is open when the scene starts.
    /// </summary>
    public GameObject HomePanel;

    private GameObject _openPanel;

    public void Awake()
    {
      _openPanel = HomePanel;
    }

    public void OnDisable()
    {
      BackButtonReceiver.ReleaseReceiver(gameObject);
    }

    public void Update()
    {
      if (Helper.IsBackButtonPressed(gameObject))
      {
        Click.Instance.Play();
        OpenPanel(HomePanel);
      }
    }

    public void OpenPanel(GameObject panel)
    {
      // The old panel releases the back button before the new one claims it.
      if (_openPanel != null && _openPanel != panel)
        _openPanel.SetActive(false);

      if (panel == HomePanel)
        BackButtonReceiver.ReleaseReceiver(gameObject);
      else
        BackButtonReceiver.SetActiveReceiver(gameObject, false);

      _openPanel = panel;
      panel.SetActive(true);
    }
  }
}
