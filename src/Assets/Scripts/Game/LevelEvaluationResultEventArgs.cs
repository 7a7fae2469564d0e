/*
 * Carries a finished level's result: whether it was won, how many objects spilled, and the reason
 * it ended.
 */
using System;
using Assets.Scripts.Data;

namespace Assets.Scripts.Game
{
  internal class LevelEvaluationResultEventArgs : EventArgs
  {
    /// <summary>
    /// LevelEvaluationManager creates wins with GameOverReason.Quit as the reason.
    /// </summary>
    public LevelEvaluationResultEventArgs(bool isLevelWon, int spilledPopcorns, GameOverReason gameOverReason)
    {
      IsLevelWon = isLevelWon;
      GameOverReason = gameOverReason;
      SpilledPopcorns = spilledPopcorns;
    }

    public bool IsLevelWon { get; private set; }
    public GameOverReason GameOverReason { get; private set; }
    public int SpilledPopcorns { get; private set; }
  }
}
