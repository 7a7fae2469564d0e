// Stands in for DOTween's Tween: the base of tweens and sequences, with its time line.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float DelayTime;
        internal int Loops = 1;
        internal Ease EaseType = Ease.OutQuad;
        internal bool IsRelative;
        internal bool IsIndependentUpdate;
        internal TweenCallback OnStartCallback;
        internal TweenCallback OnCompleteCallback;

        /// <summary>
        /// Set for tweens placed in a sequence: the sequence drives them, the runner does not.
        /// </summary>
        internal bool IsNested;

        /// <summary>
        /// Cleared for a tween that waits for a play call.
        /// </summary>
        internal bool IsPlaying = true;

        private bool _killed;
        private bool _started;
        private bool _completed;
        private float _elapsed;

        protected Tween()
        {
            TweenRunner.Register(this);
        }

        /// <summary>
        /// The length of one loop, without the delay.
        /// </summary>
        internal abstract float LoopDuration { get; }

        /// <summary>
        /// Reads the start values; called once, when the tween starts.
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Sets the value for the given time inside one loop (0..LoopDuration).
        /// </summary>
        internal abstract void Apply(float loopTime);

        public bool IsActive()
        {
            return !_killed;
        }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops)
            {
                return LoopDuration;
            }
            return Loops < 0 ? float.PositiveInfinity : LoopDuration * Loops;
        }

        /// <summary>
        /// Jumps to the end value, runs OnComplete and kills the tween; a tween looping forever is left as it is.
        /// </summary>
        public void Complete()
        {
            if (!_killed && Loops >= 0)
            {
                Goto(DelayTime + Duration());
            }
        }

        public void Kill(bool complete = false)
        {
            if (complete)
            {
                Complete();
            }
            MarkKilled();
        }

        internal virtual void MarkKilled()
        {
            _killed = true;
        }

        /// <summary>
        /// Called by the runner each frame for a tween that is not in a sequence.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            if (IsPlaying)
            {
                _elapsed += deltaTime;
                Goto(_elapsed);
            }
        }

        /// <summary>
        /// Brings the tween to the given time, counted from where it was placed (its delay included).
        /// </summary>
        internal void Goto(float time)
        {
            if (_killed || _completed || time < DelayTime)
            {
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
                if (OnStartCallback != null)
                {
                    OnStartCallback();
                }
            }

            float loopTime = time - DelayTime;
            bool atEnd = Loops >= 0 && loopTime >= LoopDuration * Loops;
            Apply(atEnd ? LoopDuration : (LoopDuration > 0f ? loopTime % LoopDuration : 0f));
            if (!atEnd || _killed)
            {
                return;
            }

            _completed = true;
            if (OnCompleteCallback != null)
            {
                OnCompleteCallback();
            }
            if (!IsNested)
            {
                MarkKilled();
            }
        }
    }
}
