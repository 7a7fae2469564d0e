/*
 * Shows the checkpoint leaderboard offer after a checkpoint run, but only when the player is
 * signed in to Play Games. The row is kept only if the run started past the first checkpoint and
 * is notable.
 */
using Assets.Scripts.CheckpointUtils;
using Assets.Scripts.GameOverRowUtils;
using GooglePlayGames;
using UnityEngine;

namespace Assets.Scripts.GameOverUtils
{
	class CheckpointLeaderboardRow : OfferRow
	{
		public CheckpointGameManager GameManager;

		public void Awake()
		{
			var result = GameManager.GetResult();
			if (result != null)
			{
				var startCheckpointIndex = Game.GameHelper.ConvertScoreToCheckpointIndex(result.StartScore);
				// The score at which the next checkpoint begins.
				var nextCheckpointScore = Game.GameHelper.ConvertCheckpointIndexToScore(startCheckpointIndex + 1);
				// A run counts as notable if it is a high score, or it covered at least 20% of the
				// way from the start score to the next checkpoint, or it wins a 1/3 random chance.
				// For example, with a start of 100 and the next checkpoint at 150, a score of 110
				// or more qualifies.
				if (startCheckpointIndex > 0 && (result.IsHighScore || result.Score - result.StartScore >= (nextCheckpointScore - result.StartScore) * 0.2f || Random.Range(0, 3) == 0))
				{
					if (PlayGamesPlatform.Instance.IsAuthenticated())
					{
						OfferButton.Button.onClick.AddListener(ShowLeaderboard);
					}
					else
					{
						gameObject.SetActive(false);
					}
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		private void ShowLeaderboard()
		{
			// Authentication is checked again at click time, because the player may have signed
			// out since Awake.
			if (PlayGamesPlatform.Instance.IsAuthenticated())
			{
				Common.Click.Instance.Play();
				PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_CHECKPOINT_LEADERBOARD_ID");
			}
		}
	}
}
