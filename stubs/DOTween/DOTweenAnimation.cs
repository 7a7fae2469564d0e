// Stands in for DOTween Pro's DOTweenAnimation component (a tween set up in the editor on an object).
// The game uses it only for its shake message, so the set-up tween here is a position shake of the
// object, made paused and played by DOPlay.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;

        /// <summary>
        /// The shake strength on each axis.
        /// </summary>
        public Vector3 endValueV3 = new Vector3(10f, 10f, 0f);

        private Tween _tween;

        private void Awake()
        {
            _tween = ShortcutExtensions.Shake(transform, duration, endValueV3, 10, 90f);
            _tween.IsPlaying = false;
        }

        /// <summary>
        /// Plays the tween if it waits; does nothing once it runs or has ended.
        /// </summary>
        public void DOPlay()
        {
            _tween.IsPlaying = true;
        }
    }
}
