// Stands in for DOTween's static DOTween class: makes sequences and generic value tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        /// <summary>
        /// Tweens only the alpha of a colour; the other channels are read anew at each step.
        /// </summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return To(() => getter().a, alpha =>
            {
                Color color = getter();
                color.a = alpha;
                setter(color);
            }, endValue, duration);
        }

        // The start value is read when the tween starts, not when it is made.
        private static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            T start = default(T);
            T end = endValue;
            return new Tweener(duration, relative =>
            {
                start = getter();
                end = relative ? add(start, endValue) : endValue;
            }, t => setter(lerp(start, end, t)));
        }
    }
}
