using Assets.Scripts.CheckpointUtils;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GameOverUtils
{
	/// <summary>
	/// Shows the checkpoint rate offer. It requires a non-desktop platform, no earlier rating, a
	/// connection and a current checkpoint past the first. It then shows the row for a high score
	/// or for a run that crossed at least one checkpoint boundary; otherwise, or when there is no
	/// result, it shows it only on a 1/3 random chance.
	/// </summary>
	class CheckpointRateOfferRow : RateOfferRowBase
	{
		public CheckpointGameManager GameManager;

		public void Awake()
		{
			if (!Common.Helper.IsOnDesktopPlatform() && !Data.GlobalSettings.Rated && Common.Helper.IsInternetAvailable() && GameManager.CheckpointManager.CurrentCheckpointIndex > 0)
			{
				var result = GameManager.GetResult();
				if (result != null)
				{
					var startCheckpointIndex = Game.GameHelper.ConvertScoreToCheckpointIndex(result.StartScore);
					var endCheckpointIndex = Game.GameHelper.ConvertScoreToCheckpointIndex(result.Score);
					// The difference in index is positive when the score moved into a later
					// checkpoint than the one the run started in.
					if (result.IsHighScore || endCheckpointIndex - startCheckpointIndex > 0 || Random.Range(0, 3) == 0)
					{
						gameObject.SetActive(true);
						OfferButton.Button.onClick.AddListener(LaunchRate);
					}
					else
					{
						gameObject.SetActive(false);
					}
				}
				else
				{
					if (Random.Range(0, 3) == 0)
					{
						gameObject.SetActive(true);
						OfferButton.Button.onClick.AddListener(LaunchRate);
					}
					else
					{
						gameObject.SetActive(false);
					}
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
