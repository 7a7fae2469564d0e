// Stand-in for UnityEngine.Collision2D: what OnCollisionEnter2D is told about a new contact, seen from
// one of the two objects.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        /// <summary>
        /// The other object's collider.
        /// </summary>
        public Collider2D collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Vector2 relativeVelocity { get; private set; }
    }
}
