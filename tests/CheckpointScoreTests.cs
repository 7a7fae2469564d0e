/*
 * Index and score convert both ways, as in 3 to 10 + 20 + 30 = 60 and back. The assembly attribute
 * runs the test classes one at a time, because they share statics such as Advertisement.NoFill.
 */
using Assets.Scripts.Game;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class CheckpointScoreTests
    {
        [Theory]
        [InlineData(0, 0)]
        [InlineData(3, 60)]
        [InlineData(4, 100)]
        public void CheckpointIndexAndScoreConvertBothWays(int index, int score)
        {
            Assert.Equal(score, GameHelper.ConvertCheckpointIndexToScore(index));
            Assert.Equal(index, GameHelper.ConvertScoreToCheckpointIndex(score));
        }
    }
}
