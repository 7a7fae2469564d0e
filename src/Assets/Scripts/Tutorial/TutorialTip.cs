/*
 * Base behaviour for tutorial hint panels: each time the object is enabled it fades the canvas
 * group from transparent to opaque over 0.3 seconds and plays the startup clip if one is set.
 * Disabling or destroying it completes a running fade, so the panel is left at full opacity.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Tutorial
{
    class TutorialTip : MonoBehaviour
    {
        public CanvasGroup CanvasGroup;
        public AudioSource AudioSource;
        public AudioClip StartupAudioClip;

        Tween _alphaTween;

        public virtual void Awake()
        {
            AudioSource.clip = StartupAudioClip;
        }

        public virtual void OnEnable()
        {
            CanvasGroup.alpha = 0;
            _alphaTween =
                DOTween.To(() => CanvasGroup.alpha, value => CanvasGroup.alpha = value, 1, 0.3f)
                    .SetEase(Ease.InOutQuad);
            if(AudioSource.clip != null)
            AudioSource.Play();
        }

        public virtual void OnDisable()
        {
            WrapUp();
        }

        public virtual void OnDestroy()
        {
            WrapUp();
        }

        void WrapUp()
        {
            if(_alphaTween != null && _alphaTween.IsActive())
                _alphaTween.Complete();
        }
    }
}
