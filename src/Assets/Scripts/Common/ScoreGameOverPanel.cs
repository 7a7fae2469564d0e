using System;
using Assets.Scripts.Game;
using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// End-of-round panel that a game manager shows with the round's score, whether it is a new
    /// high score, and the last fill, whose fail reason becomes the loss text. Each mode's panel
    /// derives from it.
    /// </summary>
    internal abstract class ScoreGameOverPanel : MonoBehaviour
    {
        /// <summary>
        /// The lastFill is null when the round ended without a failed fill, for example on quit.
        /// </summary>
        public abstract void Appear(int score, bool isHighScore, FillEvaluationResultEventArgs lastFill);

        /// <summary>
        /// Empty without a fill result. The modes word an overfill differently, so each passes its
        /// own text. Any fail reason other than these two throws, so a new reason needs its own
        /// text here.
        /// </summary>
        protected static string GetLossDescription(FillEvaluationResultEventArgs lastFill, string overfillText)
        {
            if (lastFill == null)
            {
                return string.Empty;
            }

            switch (lastFill.FillFailReason)
            {
                case FillFailReason.Underfill:
                    return "Not enough popcorn";
                case FillFailReason.Overfill:
                    return overfillText;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
