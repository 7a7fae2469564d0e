// Stand-in for UnityEngine.PolygonCollider2D: treated as the axis-aligned box around its points.
namespace UnityEngine
{
    /// <summary>
    /// Reduced to the box around its points, moved by offset, unlike Unity's exact polygon.
    /// </summary>
    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override void GetLocalBox(out Vector2 center, out Vector2 size)
        {
            var min = points[0];
            var max = points[0];
            foreach (var point in points)
            {
                min = new Vector2(System.Math.Min(min.x, point.x), System.Math.Min(min.y, point.y));
                max = new Vector2(System.Math.Max(max.x, point.x), System.Math.Max(max.y, point.y));
            }
            center = offset + (min + max) / 2f;
            size = max - min;
        }
    }
}
