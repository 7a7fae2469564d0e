// Stands in for DOTween's TweenSettingsExtensions: the fluent settings, each returning the tween it was called on.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.DelayTime = delay;
            return t;
        }

        /// <summary>
        /// Plays the tween the given number of times, each from the start; -1 loops forever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.Loops = loops;
            return t;
        }

        /// <summary>
        /// The end value is added to the start value.
        /// </summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.IsRelative = true;
            return t;
        }

        /// <summary>
        /// True: the tween advances by unscaled time.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.IsIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnStartCallback = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteCallback = action;
            return t;
        }
    }
}
