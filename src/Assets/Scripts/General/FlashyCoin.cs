/*
 * Animates one pooled coin. Each time it is enabled it shows the plain coin, then after a random
 * wait swaps to a flash image that fades out and deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.General
{
 internal class FlashyCoin : MonoBehaviour
 {
  public Image Coin;
  public Image Flash;
  public RectTransform RectTransform;

  [Range(0, 5)]
  public float MinFlashStart = 1;

  [Range(0, 5)]
  public float MaxFlashStart = 2;

  public float FlashOutDuration = 0.15f;

  private Tween _flashTween;

  public void OnEnable()
  {
   Flash.gameObject.SetActive(false);
   Coin.color = new Color(1, 1, 1, 1);
   // The wait is a random float between MinFlashStart and MaxFlashStart, 1 to 2 seconds by
   // default.
   Invoke("FlashOut", Random.Range(MinFlashStart, MaxFlashStart));
  }

  public void OnDisable()
  {
   // Killing the tween and cancelling the pending Invoke lets a re-enabled coin start its cycle
   // from scratch.
   if (_flashTween != null && _flashTween.IsActive())
   {
    _flashTween.Kill();
   }
   CancelInvoke("FlashOut");
  }

  private void FlashOut()
  {
   Coin.color = new Color(1, 1, 1, 0);
   Flash.gameObject.SetActive(true);
   Flash.color = new Color(1, 1, 1, 1);
   _flashTween = DOTween.To(
    () => Flash.color, value => Flash.color = value, new Color(1, 1, 1, 0),
    FlashOutDuration).SetEase(Ease.OutQuad).OnComplete(() =>
    {
     gameObject.SetActive(false);
    });
  }
 }
}
