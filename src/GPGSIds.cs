/// <summary>
/// Holds string identifiers for achievements and leaderboards. The achievements are tiered by
/// points (10 to 200), pots filled (500 to 3000) and perfect streak (6 to 10). There are three
/// leaderboards: pots filled, longest perfect streak and high scores.
/// </summary>
public static class GPGSIds {
public const string achievement_1500_pots_filled = "ACHIEVEMENT_1500_POTS_FILLED_ID";
public const string achievement_100_points = "ACHIEVEMENT_100_POINTS_ID";
public const string achievement_3000_pots_filled = "ACHIEVEMENT_3000_POTS_FILLED_ID";
public const string achievement_2000_pots_filled = "ACHIEVEMENT_2000_POTS_FILLED_ID";
public const string achievement_7_perfect_streak = "ACHIEVEMENT_7_PERFECT_STREAK_ID";
public const string achievement_200_points = "ACHIEVEMENT_200_POINTS_ID";
public const string achievement_1000_pots_filled = "ACHIEVEMENT_1000_POTS_FILLED_ID";
public const string achievement_25_points = "ACHIEVEMENT_25_POINTS_ID";
/// <summary>
/// Leaderboard and achievement constants are interleaved, not grouped, so find entries by their
/// name prefix.
/// </summary>
public const string leaderboard_pots_filled = "LEADERBOARD_POTS_FILLED_ID";
public const string achievement_6_perfect_streak = "ACHIEVEMENT_6_PERFECT_STREAK_ID";
public const string leaderboard_longest_perfect_streak = "LEADERBOARD_LONGEST_PERFECT_STREAK_ID";
public const string achievement_10_perfect_streak = "ACHIEVEMENT_10_PERFECT_STREAK_ID";
public const string achievement_10_points = "ACHIEVEMENT_10_POINTS_ID";
public const string leaderboard_high_scores = "LEADERBOARD_HIGH_SCORES_ID";
public const string achievement_500_pots_filled = "ACHIEVEMENT_500_POTS_FILLED_ID";
public const string achievement_9_perfect_streak = "ACHIEVEMENT_9_PERFECT_STREAK_ID";
public const string achievement_8_perfect_streak = "ACHIEVEMENT_8_PERFECT_STREAK_ID";
public const string achievement_50_points = "ACHIEVEMENT_50_POINTS_ID";
}
