using Assets.Scripts.ArcadeUtils;
using Assets.Scripts.GameOverRowUtils;
using DG.Tweening;
using GooglePlayGames;
using UnityEngine;

namespace Assets.Scripts.GameOverUtils
{
	/// <summary>
	/// Shows the ghost leaderboard offer after an arcade run if a result exists and the player is
	/// signed in to Play Games.
	/// </summary>
	class GhostLeaderboardRow : OfferRow
	{
		public ArcadeGameManager GameManager;

		public void Awake()
		{
			var result = GameManager.GetResult();
			
			// Because && binds tighter than ||, a run is hidden if there is no result, or if it
			// loses a coin flip while scoring 5 or less without a high score. For example, a score
			// of 3 is hidden half the time, and a score of 6 is never hidden here.
			if (result == null || Random.Range(0, 2) == 0 && result.Score <= 5 && !result.IsHighScore)
			{
				gameObject.SetActive(false);
			}
			else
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
		}

		private void ShowLeaderboard()
		{
			// The sign-in state is checked again when the button is clicked.
			if (PlayGamesPlatform.Instance.IsAuthenticated())
			{
				Common.Click.Instance.Play();
				PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_GHOST_LEADERBOARD_ID");
			}
		}
	}
}
