/*
 * A coin image that waits a random time between MinFlashStart and MaxFlashStart each time it is
 * enabled. It then swaps the coin for a flash that fades out and disables the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOver
{
  internal class FlashyCoin : MonoBehaviour
  {
    public Image Coin;
    public Image Flash;

    [Range(0, 5)]
    public float MinFlashStart = 1.0f;
    [Range(0, 5)]
    public float MaxFlashStart = 2.0f;

    public float FlashOutDuration = 0.15f;
    private Tween _flashTween;

    public RectTransform RectTransform;

    public void OnEnable()
    {
      Flash.gameObject.SetActive(false);
      Coin.color = new Color(1, 1, 1, 1);

      Invoke("FlashOut", Random.Range(MinFlashStart, MaxFlashStart));
    }

    /// <summary>
    /// Kills the fade and cancels the pending flash, so a re-enabled coin starts its timing afresh.
    /// </summary>
    public void OnDisable()
    {
      if (_flashTween != null && _flashTween.IsActive())
        _flashTween.Kill();

      CancelInvoke("FlashOut");
    }

    private void FlashOut()
    {
      Coin.color = new Color(1, 1, 1, 0);
      Flash.gameObject.SetActive(true);
      Flash.color = new Color(1, 1, 1, 1);

      // Deactivating the coin on completion returns it to CoinSplatter's pool.
      _flashTween = DOTween.To(() => Flash.color, value => { Flash.color = value; }, new Color(1, 1, 1, 0), FlashOutDuration)
        .SetEase(Ease.OutQuad).OnComplete(() => { gameObject.SetActive(false); });
    }
  }
}
