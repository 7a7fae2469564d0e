// Stand-in for UnityEngine.SpriteRenderer: holds the sprite and tint a 2D object is drawn with.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
