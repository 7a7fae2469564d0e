/*
 * Converts between XP and ranks, where rank n starts at 20·n·(n+1) XP: 0, 40, 120, 240 and so on.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Data
{
    public static class RankCalculator
    {
        private static readonly int multiplier = 20;

        public static Rank GetRankFromXP(long XP)
        {
            // Solves 20n² + 20n − XP = 0 and truncates: XP 130 gives (−20 + √10800) / 40 ≈ 2.1, so
            // rank 2, which starts at 120 with a width of 120.
            int index = (int)((-multiplier + Math.Sqrt(Math.Pow(multiplier, 2) - 4 * multiplier * (-XP))) / (2 * multiplier));

            return GetRank(index);
        }

        public static Rank GetRank(int rankIndex)
        {
            int rankStartXP = GetRankStartXP(rankIndex);
            return new Rank(rankIndex, rankStartXP, GetRankStartXP(rankIndex + 1) - rankStartXP);
        }

        public static int GetRankStartXP(int rankIndex)
        {
            return multiplier * rankIndex * (1 + rankIndex);
        }
    }
}
