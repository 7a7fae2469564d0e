// Stands in for DOTween's Sequence: tweens placed on one time line and driven by it.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _tweens = new List<KeyValuePair<float, Tween>>();
        private float _duration;

        internal Sequence()
        {
        }

        internal override float LoopDuration
        {
            get { return _duration; }
        }

        /// <summary>
        /// Places the tween after the current end.
        /// </summary>
        public Sequence Append(Tween t)
        {
            return Insert(_duration, t);
        }

        /// <summary>
        /// Places the tween at the given time; its own delay counts from there.
        /// </summary>
        public Sequence Insert(float atPosition, Tween t)
        {
            t.IsNested = true;
            _tweens.Add(new KeyValuePair<float, Tween>(atPosition, t));
            _duration = Math.Max(_duration, atPosition + t.DelayTime + t.Duration());
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float loopTime)
        {
            foreach (KeyValuePair<float, Tween> placed in _tweens)
            {
                placed.Value.Goto(loopTime - placed.Key);
            }
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (KeyValuePair<float, Tween> placed in _tweens)
            {
                placed.Value.MarkKilled();
            }
        }
    }
}
