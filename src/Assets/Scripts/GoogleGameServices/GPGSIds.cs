/*
 * Collects the achievement and leaderboard identifiers as named string constants, so callers use a
 * name such as achievement_50_pots_filled instead of repeating the identifier literal.
 */
namespace Assets.Scripts.GoogleGameServices
{
    public static class GPGSIds
    {
        /// <summary>
        /// Being const, each value is copied into every assembly that references it at compile
        /// time, so changing one means rebuilding those callers.
        /// </summary>
        public const string achievement_300_pots_filled = "<ACHIEVEMENT_300_POTS_FILLED_ID>";
        public const string achievement_4_perfect_streak = "<ACHIEVEMENT_4_PERFECT_STREAK_ID>";
        public const string achievement_1625_points = "<ACHIEVEMENT_1625_POINTS_ID>";
        public const string achievement_275_points = "<ACHIEVEMENT_275_POINTS_ID>";
        /// <summary>
        /// Leaderboard and achievement entries are interleaved with no grouping, so look them up by
        /// name rather than by position.
        /// </summary>
        public const string leaderboard_ghost_high_scores = "<LEADERBOARD_GHOST_HIGH_SCORES_ID>";
        public const string achievement_6_perfect_streak = "<ACHIEVEMENT_6_PERFECT_STREAK_ID>";
        public const string achievement_5_perfect_streak = "<ACHIEVEMENT_5_PERFECT_STREAK_ID>";
        public const string achievement_600_pots_filled = "<ACHIEVEMENT_600_POTS_FILLED_ID>";
        public const string leaderboard_pots_filled = "<LEADERBOARD_POTS_FILLED_ID>";
        public const string achievement_3_perfect_streak = "<ACHIEVEMENT_3_PERFECT_STREAK_ID>";
        public const string achievement_1050_points = "<ACHIEVEMENT_1050_POINTS_ID>";
        public const string leaderboard_longest_perfect_streak = "<LEADERBOARD_LONGEST_PERFECT_STREAK_ID>";
        public const string achievement_600_points = "<ACHIEVEMENT_600_POINTS_ID>";
        public const string achievement_75_points = "<ACHIEVEMENT_75_POINTS_ID>";
        public const string achievement_100_pots_filled = "<ACHIEVEMENT_100_POTS_FILLED_ID>";
        public const string achievement_7_perfect_streak = "<ACHIEVEMENT_7_PERFECT_STREAK_ID>";
        public const string leaderboard_checkpoint_high_scores = "<LEADERBOARD_CHECKPOINT_HIGH_SCORES_ID>";
        public const string achievement_1000_pots_filled = "<ACHIEVEMENT_1000_POTS_FILLED_ID>";
        public const string achievement_50_pots_filled = "<ACHIEVEMENT_50_POTS_FILLED_ID>";
    }
}
