using Assets.Scripts.ArcadeUtils;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GameOverUtils
{
	/// <summary>
	/// Decides in Awake whether to show the arcade rate offer. It requires a non-desktop platform,
	/// no earlier rating and an internet connection. A run that is a high score, or that scored 10
	/// or more, always shows the row. Any other run, or a missing result, shows it with a
	/// one-in-three chance.
	/// </summary>
	class ArcadeRateOfferRow : RateOfferRowBase
	{
		public ArcadeGameManager GameManager;

		public void Awake()
		{
			if (!Common.Helper.IsOnDesktopPlatform() && !Data.GlobalSettings.Rated)
			{
				if (Common.Helper.IsInternetAvailable())
				{
					var result = GameManager.GetResult();
					if (result != null)
					{
						if (result.IsHighScore)
						{
							gameObject.SetActive(true);
							OfferButton.Button.onClick.AddListener(LaunchRate);
						}
						else if (result.Score >= 10 || Random.Range(0, 3) == 0)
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
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
