using System;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Keeps the score, the coins earned in this game and the perfect-fill multiplier. Every passed
    /// fill scores the multiplier in points and as many coins; a perfect fill raises the multiplier
    /// first, a passed fill that is not perfect puts it back to 1, and a failed fill changes
    /// nothing.
    /// </summary>
    internal class ScoreManager : MonoBehaviour
    {
        private int _score;
        private int _coins;
        private int _multiplier = 1;

        public event EventHandler<ValueChangedEventArgs> ScoreChanged;
        public event EventHandler<ValueChangedEventArgs> CoinsChanged;
        public event EventHandler<ValueChangedEventArgs> MultiplierChanged;

        public int Score
        {
            get
            {
                return _score;
            }
            set
            {
                if (_score != value)
                {
                    var previousScore = _score;
                    _score = value;

                    if (ScoreChanged != null)
                    {
                        ScoreChanged(this, new ValueChangedEventArgs(previousScore, _score));
                    }
                }
            }
        }

        /// <summary>
        /// Coins earned in this game only; they are not part of the player's saved coins.
        /// </summary>
        public int Coins
        {
            get
            {
                return _coins;
            }
            private set
            {
                if (_coins != value)
                {
                    var previousCoins = _coins;
                    _coins = value;

                    if (CoinsChanged != null)
                    {
                        CoinsChanged(this, new ValueChangedEventArgs(previousCoins, _coins));
                    }
                }
            }
        }

        public int Multiplier
        {
            get
            {
                return _multiplier;
            }
            set
            {
                if (_multiplier != value)
                {
                    var previousMultiplier = _multiplier;
                    _multiplier = value;

                    if (MultiplierChanged != null)
                    {
                        MultiplierChanged(this, new ValueChangedEventArgs(previousMultiplier, _multiplier));
                    }
                }
            }
        }

        public LevelEvaluation EvaluateLevelScore(FillEvaluationResultEventArgs fillEvaluationResultEventArgs)
        {
            var levelEvaluation = new LevelEvaluation();

            // A missing result counts as a failed fill, as it does for the callers.
            if (fillEvaluationResultEventArgs == null || !fillEvaluationResultEventArgs.DidPassEvaluation)
            {
                return levelEvaluation;
            }

            levelEvaluation.IsPerfectFill = fillEvaluationResultEventArgs.IsPerfectFill;
            if (fillEvaluationResultEventArgs.IsPerfectFill)
            {
                // The raised multiplier already counts for the pot that earned it: the first
                // perfect fill scores 2.
                Multiplier++;
                levelEvaluation.DidIncrementMultiplier = true;
            }
            else
            {
                Multiplier = 1;
            }

            levelEvaluation.PointsAdded = Multiplier;
            Coins += levelEvaluation.PointsAdded;
            Score += levelEvaluation.PointsAdded;

            return levelEvaluation;
        }
    }
}
