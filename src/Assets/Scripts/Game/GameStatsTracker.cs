/*
 * Accumulates the game's statistics from each finished level: popped popcorn, filled pots, the
 * longest run of perfect fills and a per-pot list of results.
 */
using System;
using System.Linq;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class GameStatsTracker : MonoBehaviour
  {
    public PopcornManager PopcornManager;

    private int _currentPerfectStreakCounter;

    private GameStatistics _gameStatistics = new GameStatistics();
    public GameStatistics GameStatistics { get { return _gameStatistics; } }

    public void ProcessLevelFinished(FillEvaluationResultEventArgs args)
    {
      if (args.DidPassEvaluation)
      {
        // Popped popcorn is counted only for passed levels and adds to the running total.
        foreach (Popcorn popcorn in PopcornManager.Popcorns)
        {
          if (popcorn.IsPopped)
          {
            _gameStatistics.PopcornsPopped++;
          }
        }

        _gameStatistics.PotsFilled++;
        // Perfect, perfect, non-perfect gives streak 1, 2, 0 and a longest streak of 2; a failed
        // evaluation leaves the streak as it is.
        if (args.IsPerfectFill)
        {
          _currentPerfectStreakCounter++;
          GameStatistics.LongestPerfectionStreak = Math.Max(GameStatistics.LongestPerfectionStreak, _currentPerfectStreakCounter);
          AddPotFillResult(args.PotID, Data.PotFillResult.Perfected);
        }
        else
        {
          _currentPerfectStreakCounter = 0;
          AddPotFillResult(args.PotID, Data.PotFillResult.Filled);
        }
      }
      else
      {
        AddPotFillResult(args.PotID, Data.PotFillResult.Failed);
      }
    }

    private void AddPotFillResult(string potID, Data.PotFillResult potFillResult)
    {
      // Pot IDs match ignoring case, so differently cased IDs share one entry; the entry is
      // created on a pot's first result.
      PotStatistics potStats = GameStatistics.PotsStatistics.FirstOrDefault(stats => string.Equals(stats.PotID, potID, StringComparison.InvariantCultureIgnoreCase));
      if (potStats == null)
      {
        potStats = new PotStatistics(potID);
        GameStatistics.PotsStatistics.Add(potStats);
      }

      potStats.FillResults.Add(potFillResult);
    }
  }
}
