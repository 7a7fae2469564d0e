/*
 * Event data carrying the GameResult of a finished game.
 */
using System;
using Assets.Scripts.Data;

namespace Assets.Scripts.GameOver
{
  internal class GameOverEventArgs : EventArgs
  {
    public GameOverEventArgs(GameResult gameResult)
    {
      GameResult = gameResult;
    }

    public GameResult GameResult { get; private set; }
  }
}
