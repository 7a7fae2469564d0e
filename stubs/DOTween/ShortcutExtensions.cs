// Stands in for DOTween's shortcut extensions on engine objects (Transform, Camera, UI Image).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, value => target.localScale = value, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, value =>
            {
                Vector3 scale = target.localScale;
                scale.y = value;
                target.localScale = scale;
            }, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, value =>
            {
                Vector3 position = target.position;
                position.x = value;
                target.position = position;
            }, endValue, duration);
        }

        /// <summary>
        /// Turns to the given Euler angles the short way round (each axis by at most 180 degrees).
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(duration, relative =>
            {
                start = target.rotation.eulerAngles;
                change = new Vector3(ShortAngle(endValue.x - start.x), ShortAngle(endValue.y - start.y), ShortAngle(endValue.z - start.z));
            }, t => target.rotation = Quaternion.Euler(start + change * t));
        }

        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            return Shake(target.transform, duration, strength, vibrato, randomness);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, value => target.color = value, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.ToAlpha(() => target.color, value => target.color = value, endValue, duration);
        }

        /// <summary>
        /// Shakes the position around where it was at the start: vibrato shakes per second, each turning
        /// back from the last by 180 degrees give or take randomness, dying out to the start position at the end.
        /// </summary>
        internal static Tweener Shake(Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            int segments = Math.Max(2, (int)Math.Round(vibrato * duration));
            var offsets = new Vector3[segments + 1];
            Vector3 start = Vector3.zero;
            return new Tweener(duration, relative =>
            {
                start = target.position;
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < segments; i++)
                {
                    float fade = 1f - (float)i / segments;
                    float radians = angle * MathF.PI / 180f;
                    offsets[i] = new Vector3(MathF.Cos(radians) * strength.x, MathF.Sin(radians) * strength.y, 0f) * fade;
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                }
            }, t =>
            {
                float point = t * segments;
                int i = Math.Min((int)point, segments - 1);
                target.position = start + offsets[i] + (offsets[i + 1] - offsets[i]) * (point - i);
            }).SetEase(Ease.Linear);
        }

        private static float ShortAngle(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f)
            {
                return degrees - 360f;
            }
            return degrees < -180f ? degrees + 360f : degrees;
        }
    }
}
