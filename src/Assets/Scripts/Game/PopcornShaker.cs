/*
 * Shakes the pot's popcorn on demand. Shake gives each kernel in PopcornManager a random impulse
 * and shakes the main camera, then plays the component's sound.
 */
using Assets.Scripts.Common;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class PopcornShaker : MonoBehaviour
    {
        public PopcornManager PopcornManager;
        public ActivePotManager ActivePotManager;
        public Vector2 ShakeForce = Vector2.one;
        public Vector2 CameraShake = new Vector2(0.06f, 0.03f);
        public float CameraShakeDuration = 0.16f;
        private AudioSource _audioSource;
        private Tween _cameraShakeTween;

        public void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
        }

        public void Shake()
        {
            foreach (var popcorn in PopcornManager.Popcorns)
            {
                // Each axis gets a random magnitude up to ShakeForce and an independent random
                // sign, because the int Range(0, 2) returns 0 or 1.
                popcorn.Rigidbody.AddForce(
                    Vector2.Scale(new Vector2(Random.Range(0, ShakeForce.x), Random.Range(0, ShakeForce.y)),
                        new Vector2(Random.Range(0, 2) == 0 ? -1 : 1, Random.Range(0, 2) == 0 ? -1 : 1)), ForceMode2D.Impulse);
            }

            // A shake still running is finished first, so the new one starts from the rest position.
            if (_cameraShakeTween != null && _cameraShakeTween.IsActive())
            {
                _cameraShakeTween.Complete();
            }
            // Strength varies per axis, with vibrato 25 and randomness 90; SetRelative makes the
            // offset relative to the camera's current position.
            _cameraShakeTween = Camera.main.DOShakePosition(CameraShakeDuration, CameraShake, 25, 90f).SetRelative();
            _audioSource.Play();
        }
    }
}
