/*
 * Fades the kernel's sprite to transparent white over FadeDuration seconds once it starts, easing
 * out.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game
{
  internal class GhostKernel : MonoBehaviour
  {
    public SpriteRenderer SpriteRenderer;
    public float FadeDuration = 1;

    public void Start()
    {
      DOTween.To(() => SpriteRenderer.color, value => SpriteRenderer.color = value, new Color(1, 1, 1, 0), FadeDuration).SetEase(Ease.OutQuad);
    }
  }
}
