// Stand-in for UnityEngine.BoxCollider2D: a box of the given size around the offset.
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override void GetLocalBox(out Vector2 center, out Vector2 size)
        {
            center = offset;
            size = this.size;
        }
    }
}
