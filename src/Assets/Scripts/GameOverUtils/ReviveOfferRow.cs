/*
 * Offers a revive on the game-over screen in exchange for watching a video ad. Start shows the row
 * only when a revive can be offered and none is already held. The click handler plays the ad. A
 * finished ad grants the revive through ReviveManager and swaps the offer view for the reward
 * view.
 */
using Assets.Scripts.GameOverRowUtils;
using Assets.Scripts.AmbiencePlayerUtils;
using Assets.Scripts.Common;
using Assets.Scripts.CheckpointReviveUtils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverUtils
{
 internal class ReviveOfferRow : OfferRow
 {
  public GameObject OfferObj;
  public GameObject RewardObj;
  public ReviveManager ReviveManager;

  private AudioSource _audioSource;

  public void Awake()
  {
   _audioSource = GetComponent<AudioSource>();
  }

  public void Start()
  {
   if (ReviveManager.IsReviveAvailableForUse() || !ReviveManager.CanOfferRevive())
   {
    gameObject.SetActive(false);
   }
   else
   {
    gameObject.SetActive(true);
    OfferObj.SetActive(true);
    RewardObj.SetActive(false);
   }
   OfferButton.Button.onClick.AddListener(OnClick);
  }

  private void OnClick()
  {
   if (Ads.VideoAdsManager.Instance.IsAdReady())
   {
    Click.Instance.Play();
    // Ambience is stopped for the ad and restarted in the callback whatever the watch result,
    // provided a player was found.
    var ambiencePlayer = FindObjectOfType<AmbiencePlayerBase>();
    if (ambiencePlayer != null)
    {
     ambiencePlayer.StopAllSounds();
    }
    Ads.VideoAdsManager.Instance.ShowAd(result =>
    {
     if (result == Ads.VideoWatchResult.Finished)
     {
      ReviveManager.SetReviveAvailableForUse();
      OfferObj.SetActive(false);
      RewardObj.SetActive(true);
      // Flashes the background white and fades it back to its own colour over 0.5 seconds.
      // SetUpdate(true) runs the tween on unscaled time, so it still moves when Time.timeScale is
      // zero.
      var origColor = Background.color;
      Background.color = Color.white;
      Background.DOColor(origColor, 0.5f)
       .SetEase(Ease.OutQuad).SetUpdate(true);
      _audioSource.Play();
     }
     if (ambiencePlayer != null)
     {
      ambiencePlayer.Play();
     }
    });
   }
   else
   {
    // With no ad ready, the player gets a message and no revive is granted.
    MessageBoxLauncher.Instance.Show(
     "No video available. Please try again later.", MessageBoxButtons.OK,
     null, MessageBoxButtonOrder.NegativePositive);
   }
  }
 }
}
