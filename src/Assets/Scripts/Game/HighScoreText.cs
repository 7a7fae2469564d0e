/*
 * Shows the saved ghost high score and switches to a record message once the score passes it.
 */
using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
  internal class HighScoreText : MonoBehaviour
  {
    public ArcadeGameManager ArcadeGameManager;
    public Text Text;

    private int _highScore;

    public void Start()
    {
      _highScore = PlayerManager.Instance.CachedPlayerDataCopy.GhostHighScore;
      Text.text = "High " + _highScore;

      ArcadeGameManager.ScoreManager.ScoreChanged += ScoreManagerOnScoreChanged;
    }

    private void ScoreManagerOnScoreChanged(object sender, ValueChangedEventArgs valueChangedEventArgs)
    {
      // Only a strictly higher score counts: with a high of 50, a score of 50 still shows High 50.
      // Unsubscribing stops further checks.
      if (valueChangedEventArgs.NewValue > _highScore)
      {
        ArcadeGameManager.ScoreManager.ScoreChanged -= ScoreManagerOnScoreChanged;
        Text.text = "New record!";
      }
    }
  }
}
