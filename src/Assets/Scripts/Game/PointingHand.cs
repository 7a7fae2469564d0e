using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// A hand that shows where to press to pour kernels. It stays hidden (its object inactive)
    /// until SetPot places it on the pot's touch spawn region and starts a pressing motion that
    /// repeats until the hand is destroyed.
    /// </summary>
    internal class PointingHand : MonoBehaviour
    {
        /// <summary>
        /// Scale reached at the bottom of each press; 0.8 shrinks the hand by a fifth.
        /// </summary>
        public float PressScale = 0.8f;
        public float PressDuration = 0.5f;

        private Tween _pressTween;

        public void SetPot(Pot pot)
        {
            var target = pot.TouchSpawnRegion.bounds.center;
            transform.position = new Vector3(target.x, target.y, transform.position.z);
            gameObject.SetActive(true);

            if (_pressTween != null && _pressTween.IsActive())
            {
                _pressTween.Kill();
            }
            _pressTween = transform.DOScale(new Vector3(PressScale, PressScale, 1), PressDuration).SetEase(Ease.InOutQuad).SetLoops(-1);
        }

        public void OnDestroy()
        {
            if (_pressTween != null && _pressTween.IsActive())
            {
                _pressTween.Kill();
            }
        }
    }
}
