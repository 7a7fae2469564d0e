// Stand-in for UnityEngine.Rigidbody2D: a body that Physics2DWorld moves under gravity and pushes out
// of other colliders. No rotation. It falls asleep when it has been still for a while.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        private Vector2 _velocity;
        internal bool _awake = true;
        internal float _stillTime;

        public float mass { get; set; } = 1f;

        public float gravityScale { get; set; } = 1f;

        public Vector2 velocity
        {
            get { return _velocity; }
            set
            {
                _velocity = value;
                WakeUp();
            }
        }

        public bool IsAwake()
        {
            return _awake;
        }

        public void WakeUp()
        {
            _awake = true;
            _stillTime = 0f;
        }

        /// <summary>
        /// Impulse changes the velocity by force / mass at once; Force does so over one frame.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = _velocity + force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }

        /// <summary>
        /// Sets the velocity without waking the body (the physics step uses it).
        /// </summary>
        internal void SetVelocity(Vector2 value)
        {
            _velocity = value;
        }

        internal void Sleep()
        {
            _awake = false;
            _velocity = Vector2.zero;
        }
    }
}
