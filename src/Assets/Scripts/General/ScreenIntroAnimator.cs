/*
 * Fades a screen's CanvasGroup from transparent to opaque each time the object is enabled,
 * starting the ease-out tween on the first frame after enabling.
 */
using Assets.Scripts.Data;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.General
{
    class ScreenIntroAnimator : MonoBehaviour
    {
        public CanvasGroup CanvasGroup;

        private bool _didAnimate;

        public void Awake()
        {
            // Replaces any inspector-assigned value with the component on this object, so one must
            // be present.
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        public void Start()
        {
            CanvasGroup.alpha = 0;
        }

        public void Update()
        {
            if (!_didAnimate)
            {
                DOTween.To(() => CanvasGroup.alpha, value => CanvasGroup.alpha = value, 1, GlobalConstants.ScreenIntroDuration).SetEase(Ease.OutQuad);
                _didAnimate = true;
            }
        }

        public void OnEnable()
        {
            _didAnimate = false;
            CanvasGroup.alpha = 0;
        }
    }
}
