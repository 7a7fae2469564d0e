// Stand-in for UnityEngine.Sprite: an image asset; here a named blank placeholder of a given size.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Bounds _bounds;

        private Sprite()
        {
        }

        /// <summary>
        /// The sprite's box in its own space, in world units, around its centre.
        /// </summary>
        public Bounds bounds
        {
            get { return _bounds; }
        }

        /// <summary>
        /// Makes a blank placeholder sprite one unit square (the host uses it for the game's art).
        /// </summary>
        internal static Sprite Create(string name)
        {
            return Create(name, Vector2.one);
        }

        /// <summary>
        /// Makes a blank placeholder sprite of the given size in world units.
        /// </summary>
        internal static Sprite Create(string name, Vector2 size)
        {
            return new Sprite { name = name, _bounds = new Bounds(Vector3.zero, size) };
        }
    }
}
