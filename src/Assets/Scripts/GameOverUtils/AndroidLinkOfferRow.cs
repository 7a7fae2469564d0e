/*
 * On desktop platforms, the offer button plays a click sound and then opens the Android store
 * listing, or shows the no-internet message box when there is no connection. The connection is
 * checked at click time, not in Awake. On other platforms the row hides itself at once.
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
	class AndroidLinkOfferRow : OfferRow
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
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.popcornchef");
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
