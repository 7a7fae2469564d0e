using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// Shows a popcorn detector's area: invisible at first, tinted MissingColor where popcorn is
    /// still missing, DetectedColor once the detector is verified, and faded out by Hide.
    /// </summary>
    public class PopcornDetectorVisualizer : MonoBehaviour
    {
        public SpriteRenderer SpriteRenderer;
        public Color MissingColor = new Color(1f, 0.3f, 0.3f, 0.6f);
        public Color DetectedColor = new Color(0.3f, 1f, 0.3f, 0.6f);
        public float FadeDuration = 0.2f;

        private Tween _colorTween;

        public void Awake()
        {
            SpriteRenderer.color = new Color(1, 1, 1, 0);
        }

        public void SetPopcornIsMissing()
        {
            FadeTo(MissingColor);
        }

        public void SetPopcornIsDetected()
        {
            FadeTo(DetectedColor);
        }

        public void Hide()
        {
            FadeTo(new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, 0));
        }

        private void FadeTo(Color color)
        {
            if (_colorTween != null && _colorTween.IsActive())
            {
                _colorTween.Kill();
            }

            _colorTween = DOTween.To(() => SpriteRenderer.color, value => SpriteRenderer.color = value, color, FadeDuration).SetEase(Ease.OutQuad);
        }
    }
}
