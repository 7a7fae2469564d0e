/*
 * Passes the game result to every direct child whose component implements IGameOverRow; children
 * without one, and deeper descendants, are skipped.
 */
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.GameOverRowUtils
{
    class GameOverRowsManager : MonoBehaviour
    {
        public void Initialize(GameResult gameResult)
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                var gameOverRow = transform.GetChild(i).GetComponent<IGameOverRow>();
                if (gameOverRow != null)
                {
                    gameOverRow.Initialize(gameResult);
                }
            }
        }
    }
}
