/*
 * Works like the Android link row but opens the Apple store listing. On desktop platforms the
 * button plays a click and opens the listing, or shows the no-internet box when offline at click
 * time. Elsewhere the row deactivates itself in Awake.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Data;
using Assets.Scripts.GameOverRowUtils;
using DG.Tweening;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverUtils
{
	class AppleLinkOfferRow : OfferRow
	{
		public void Awake()
		{
			if (Helper.IsOnDesktopPlatform())
			{
				OfferButton.Button.onClick.AddListener(() =>
				{
					Click.Instance.Play();
					if (Helper.IsInternetAvailable())
					{
						Application.OpenURL("https://itunes.apple.com/us/app/popcorn-chef-free/idYOUR_APP_STORE_ID?ls=1&mt=8");
					}
					else
					{
						MessageBoxLauncher.Instance.Show(GlobalConstants.NoInternetMsg, MessageBoxButtons.OK, null, MessageBoxButtonOrder.NegativePositive);
					}
				});
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
}
