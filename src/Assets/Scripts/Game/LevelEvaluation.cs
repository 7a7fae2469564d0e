/*
 * Per-level outcome from ScoreManager.EvaluateLevelScore; IsPerfectFill drives the perfect streak.
 */
namespace Assets.Scripts.Game
{
    class LevelEvaluation
    {
        public bool IsPerfectFill;
        public int PointsAdded;
        public bool DidIncrementMultiplier;
    }
}
