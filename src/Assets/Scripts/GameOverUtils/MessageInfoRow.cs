/*
 * Keeps a game-over info row in step with player data: it refreshes once in Awake and again on
 * every PlayerDataChanged event.
 */
using System;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverUtils
{
 internal class MessageInfoRow : MonoBehaviour
 {
  public Image Background;
  public Text InfoText;
  public CanvasGroup CanvasGroup;

  public void Awake()
  {
   Refresh();
   PlayerManager.Instance.PlayerDataChanged += InstanceOnPlayerDataChanged;
  }

  public void OnDestroy()
  {
   // Unsubscribes from the singleton's event, which otherwise would keep calling into this
   // destroyed row.
   PlayerManager.Instance.PlayerDataChanged -= InstanceOnPlayerDataChanged;
  }

  private void InstanceOnPlayerDataChanged(object sender, EventArgs eventArgs)
  {
   Refresh();
  }

  private void Refresh()
  {
  }
 }
}
