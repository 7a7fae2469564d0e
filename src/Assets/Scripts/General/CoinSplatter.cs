/*
 * Pools a fixed number of FlashyCoin instances and scatters them over a UI rect as a coin shower.
 * Awake creates every coin hidden under this transform. SplatterCoins activates each inactive
 * coin, places it above the top of the screen and tweens it to a random point and angle. A coin
 * deactivates itself after its flash, which returns it to the pool.
 */
using System.Collections.Generic;
using Assets.Scripts.Game;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.General
{
 internal class CoinSplatter : MonoBehaviour
 {
  public int CoinsToSpawn = 20;
  public FlashyCoin FlashyCoinPrefab;
  public RectTransform RectTransform;

  public float SpreadDuration = 0.6f;
  public float MaxSpreadDelay = 0.2f;
  public Ease SpreadEase = Ease.OutQuad;

  private List<FlashyCoin> _flashyCoins;

  public void Awake()
  {
   _flashyCoins = new List<FlashyCoin>(CoinsToSpawn);

   for (int i = 0; i < CoinsToSpawn; i++)
   {
    var flashyCoin = Instantiate(FlashyCoinPrefab);
    flashyCoin.RectTransform.SetParent(transform, true);
    // Coins are square and a tenth of the screen width, for example 108 by 108 on a screen 1080
    // pixels wide.
    flashyCoin.RectTransform.sizeDelta
     = new Vector2(Screen.width * 0.1f, Screen.width * 0.1f);
    flashyCoin.gameObject.SetActive(false);
    _flashyCoins.Add(flashyCoin);
   }
  }

  public void SplatterCoins()
  {
   foreach (var flashyCoin in _flashyCoins)
   {
    // Coins still active are skipped, so calling this during a shower reuses only coins that have
    // finished.
    if (!flashyCoin.gameObject.activeSelf)
    {
     flashyCoin.gameObject.SetActive(true);
     // Start x is within 45% of the screen width either side of centre, and y is half a coin above
     // the top edge, so each coin enters from off-screen.
     flashyCoin.RectTransform.position = new Vector3(
      Screen.width / 2f + Random.Range(-Screen.width * 0.45f, Screen.width * 0.45f),
      Screen.height + flashyCoin.RectTransform.sizeDelta.y / 2f,
      0);

     float delay = Random.Range(0, MaxSpreadDelay);
     // The target lies within 45% of the rect's size around its anchor on each axis; position and
     // rotation share one random delay so they start together.
     DOTween.To(() => flashyCoin.RectTransform.anchoredPosition,
      value =>
       flashyCoin.RectTransform.anchoredPosition = value,
       new Vector2(
       Random.Range(
        -RectTransform.rect.size.x * 0.45f, RectTransform.rect.size.x * 0.45f),
       Random.Range(
        -RectTransform.rect.size.y * 0.45f, RectTransform.rect.size.y * 0.45f)),
       SpreadDuration)
      .SetEase(SpreadEase)
      .SetDelay(delay);

     flashyCoin.transform.DORotate(
      new Vector3(0, 0, Random.Range(0, 360)), SpreadDuration)
      .SetDelay(delay).SetEase(
       SpreadEase);

     // Gives each coin a random starting angle.
     flashyCoin.RectTransform.rotation
      = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }
   }
  }
 }
}
