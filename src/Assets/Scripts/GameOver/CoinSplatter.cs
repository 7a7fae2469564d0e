/*
 * Pre-spawns a fixed pool of coin images under this transform. Each SplatterCoins call drops every
 * currently inactive coin from just above the screen to a random spot with a random spin.
 * FlashyCoin switches a coin off after its flash, which returns it to the pool for the next call.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GameOver
{
  internal class CoinSplatter : MonoBehaviour
  {
    public int CoinsToSpawn = 20;
    public FlashyCoin FlashyCoinPrefab;
    public float SpreadDuration = 0.6f;
    public float MaxSpreadDelay = 0.2f;
    public Ease SpreadEase = Ease.OutQuad;
    public RectTransform RectTransform;

    private List<FlashyCoin> _flashyCoins;

    public void Awake()
    {
      _flashyCoins = new List<FlashyCoin>(CoinsToSpawn);

      for (int i = 0; i < CoinsToSpawn; i++)
      {
        FlashyCoin spawnedFlashyCoin = Instantiate(FlashyCoinPrefab);
        spawnedFlashyCoin.RectTransform.SetParent(transform, true);

        // Square coins a tenth of the screen width on each side, kept hidden until they are
        // splattered.
        spawnedFlashyCoin.RectTransform.sizeDelta =
          new Vector2(Screen.width * 0.1f, Screen.width * 0.1f);

        spawnedFlashyCoin.gameObject.SetActive(false);
        _flashyCoins.Add(spawnedFlashyCoin);
      }
    }

    public void SplatterCoins()
    {
      foreach (FlashyCoin flashyCoin in _flashyCoins)
      {
        // Coins still active from an earlier splatter are skipped.
        if (!flashyCoin.gameObject.activeSelf)
        {
          flashyCoin.gameObject.SetActive(true);
          // Starts at a random x within the middle 90% of the screen, half a coin above the top
          // edge.
          flashyCoin.RectTransform.position = new Vector3(
            Screen.width / 2f + Random.Range(-Screen.width * 0.45f, Screen.width * 0.45f),
            Screen.height + flashyCoin.RectTransform.sizeDelta.y / 2, 0.0f);

          // Gives each closure its own variable instead of the loop variable.
          FlashyCoin flashyCoinCopy = flashyCoin;
          float spreadDelay = Random.Range(0, MaxSpreadDelay);

          // Tweens to a random anchored point up to 45% of the panel's size either side of its
          // anchor, after a random delay of up to MaxSpreadDelay; the rotation tween uses the same
          // delay.
          DOTween.To(() => flashyCoinCopy.RectTransform.anchoredPosition,
            value => { flashyCoinCopy.RectTransform.anchoredPosition = value; },
            new Vector2(
              Random.Range(-RectTransform.rect.size.x * 0.45f, RectTransform.rect.size.x * 0.45f),
              Random.Range(-RectTransform.rect.size.y * 0.45f, RectTransform.rect.size.y * 0.45f)),
            SpreadDuration).SetEase(SpreadEase).SetDelay(spreadDelay);

          flashyCoinCopy.transform.DORotate(new Vector3(0, 0, Random.Range(0, 360)), SpreadDuration)
            .SetEase(SpreadEase).SetDelay(spreadDelay);

          // Random starting angle, shown while the tweens wait out their delay.
          flashyCoin.RectTransform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
        }
      }
    }
  }
}
