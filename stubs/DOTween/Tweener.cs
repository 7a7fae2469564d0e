// Stands in for DOTween's Tweener: a tween of one value from its start value to an end value.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private readonly float _duration;
        private readonly Action<bool> _startup;
        private readonly Action<float> _setAt;

        /// <param name="startup">Reads the start value; the argument says whether the end value is relative to it.</param>
        /// <param name="setAt">Sets the value for an eased fraction (0 = start, 1 = end; it may overshoot).</param>
        internal Tweener(float duration, Action<bool> startup, Action<float> setAt)
        {
            _duration = duration;
            _startup = startup;
            _setAt = setAt;
        }

        internal override float LoopDuration
        {
            get { return _duration; }
        }

        internal override void Startup()
        {
            _startup(IsRelative);
        }

        internal override void Apply(float loopTime)
        {
            _setAt(_duration > 0f ? EaseCurve.Evaluate(EaseType, loopTime / _duration) : 1f);
        }
    }
}
