using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.Game;
using Assets.Scripts.GameOverRowUtils;
using UnityEngine;

namespace Assets.Scripts.GameOverUtils
{
	/// <summary>
	/// Game over row inviting the player to rate the game. Each mode's row decides when to show
	/// itself and hooks LaunchRate to its offer button.
	/// </summary>
	class RateOfferRowBase : OfferRow
	{
		public void LaunchRate()
		{
			Click.Instance.Play();
			if (Helper.IsInternetAvailable())
			{
				// Set before launching the store page so the offer is not shown again.
				GlobalSettings.Rated = true;
				GameHelper.LaunchAppRate();
				gameObject.SetActive(false);
			}
			else
			{
				MessageBoxLauncher.Instance.Show(
					GlobalConstants.NoInternetMsg, MessageBoxButtons.OK, null, MessageBoxButtonOrder.NegativePositive);
			}
		}
	}
}
