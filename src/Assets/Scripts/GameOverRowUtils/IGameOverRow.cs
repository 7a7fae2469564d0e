/*
 * Contract for a game-over screen row that sets itself up from a game result.
 */
using Assets.Scripts.Data;

namespace Assets.Scripts.GameOverRowUtils
{
    internal interface IGameOverRow
    {
        void Initialize(GameResult gameResult);
    }
}
