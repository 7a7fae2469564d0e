/*
 * Lists the kinds of challenge a player can be set.
 */
namespace Assets.Scripts.ChallengeUtils
{
    public enum ChallengeType
    {
        Score,
        PerfectStreak,
        PotsFilled,
        PopcornPopped,
        FacebookLike
    }
}
