/*
 * Carries why the game ended, whether cheating was flagged and the last fill result, all set once
 * by the constructor.
 */
using System;
using Assets.Scripts.Data;

namespace Assets.Scripts.Game
{
  internal class GameOverEventArgs : EventArgs
  {
    public GameOverEventArgs(GameOverReason gameOverReason, bool wasCheatingDetected, FillEvaluationResultEventArgs lastFillResult)
    {
      GameOverReason = gameOverReason;
      WasCheatingDetected = wasCheatingDetected;
      LastFillResult = lastFillResult;
    }

    public GameOverReason GameOverReason { get; private set; }
    public bool WasCheatingDetected { get; private set; }
    /// <summary>
    /// Null when EndGame gets no fill result, as on quitting.
    /// </summary>
    public FillEvaluationResultEventArgs LastFillResult { get; private set; } 
  }
}
