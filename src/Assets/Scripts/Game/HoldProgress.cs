/*
 * Wraps an Image's fill amount, clamped to 0..1, and plays a short pop-and-shrink exit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game
{
  internal class HoldProgress : MonoBehaviour
  {
    private Image _image;
    private Sequence _sequence;

    public float FillAmount
    {
      get
      {
        return _image.fillAmount;
      }
      set
      {
        _image.fillAmount = Mathf.Clamp01(value);
      }
    }

    public void Awake()
    {
      _image = GetComponent<Image>();
    }

    /// <summary>
    /// The bar is shown full, swells to 1.4 times in 0.05 s, then shrinks to nothing over 0.3 s;
    /// after 0.35 s fill and scale are reset so the image can be shown again.
    /// </summary>
    public void Disappear()
    {
      FillAmount = 1;

      _sequence = DOTween.Sequence();
      _sequence.Insert(0,
                       transform.DOScale(new Vector3(1.4f, 1.4f, 1), 0.05f)
                                .SetEase(Ease.InOutQuad));
      _sequence.Append(transform.DOScale(new Vector3(0, 0, 1), 0.3f)
                                .SetEase(Ease.InOutQuad));
      _sequence.OnComplete(() =>
                           {
                             FillAmount = 0;
                             transform.localScale = Vector3.one;
                           });
    }
  }
}
