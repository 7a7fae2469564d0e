// Stand-in for UnityEngine.Collider2D: a 2D shape, here always an axis-aligned box in world space
// (rotation is ignored). A solid collider stops bodies; a trigger only reports overlaps.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        /// <summary>
        /// The world box: the local box moved by the position and scaled by the scale of the transform.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector2 min;
                Vector2 max;
                GetWorldBox(out min, out max);
                return new Bounds(new Vector3((min.x + max.x) / 2f, (min.y + max.y) / 2f, transform.position.z), new Vector3(max.x - min.x, max.y - min.y, 0f));
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Vector2 min;
            Vector2 max;
            GetWorldBox(out min, out max);
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        /// <summary>
        /// The box in the collider's own space, offset included.
        /// </summary>
        internal abstract void GetLocalBox(out Vector2 center, out Vector2 size);

        internal void GetWorldBox(out Vector2 min, out Vector2 max)
        {
            Vector2 localCenter;
            Vector2 localSize;
            GetLocalBox(out localCenter, out localSize);
            var scale = transform.LossyScale;
            var position = transform.position;
            var center = new Vector2(position.x + localCenter.x * scale.x, position.y + localCenter.y * scale.y);
            var half = new Vector2(System.Math.Abs(localSize.x * scale.x) / 2f, System.Math.Abs(localSize.y * scale.y) / 2f);
            min = center - half;
            max = center + half;
        }
    }
}
