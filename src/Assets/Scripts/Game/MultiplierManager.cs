/*
 * Shows either the cross panel or the multiplier counter by setting their alpha, and re-checks
 * whenever the active crosses change. It also announces each multiplier increase with a prominent
 * message and the skin's perfect sound.
 */
using System.Linq;
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class MultiplierManager : MonoBehaviour
  {
    public CrossPanel CrossPanel;
    public CanvasGroup MultiplierCounter;
    public GameMessage GameMessage;
    public ScoreManager ScoreManager;
    public SkinAssetsInstantiator SkinAssetsInstantiator;

    public void Awake()
    {
      Refresh();

      CrossPanel.ActiveCrossesChanged +=
        (sender, args) => Refresh();

      ScoreManager.MultiplierChanged += ScoreManagerOnMultiplierChanged;
    }

    private void ScoreManagerOnMultiplierChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
    {
      // Only increases are announced; e.g. going from 2 to 3 shows "Perfect x3", while a drop to a
      // lower value shows nothing.
      if (valueChangedEventArgs.NewValue > valueChangedEventArgs.PreviousValue)
      {
        GameMessage.ShowMsg(
          "Perfect x" + valueChangedEventArgs.NewValue, GameMessageType.Prominent, SkinAssetsInstantiator.SkinAssets.GetPerfectAudioClip());
      }
    }

    private void Refresh()
    {
      // Any cross switched on hides the counter; with none on, the counter is shown instead.
      if (CrossPanel.Crosses.Any(cross => cross.IsOn))
      {
        CrossPanel.CanvasGroup.alpha = 1.0f;
        MultiplierCounter.alpha = 0.0f;
      }
      else
      {
        CrossPanel.CanvasGroup.alpha = 0.0f;
        MultiplierCounter.alpha = 1.0f;
      }
    }
  }
}
