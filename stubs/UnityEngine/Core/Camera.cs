// Stand-in for UnityEngine.Camera: an orthographic camera at its transform's position; Camera.main is
// the first active camera tagged "MainCamera".
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private bool _orthographic = true;
        private float _orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (var camera in World.FindAll<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                        return camera;
                }
                return null;
            }
        }

        public bool orthographic
        {
            get { return _orthographic; }
            set { _orthographic = value; }
        }

        /// <summary>Half the height of the view in world units.</summary>
        public float orthographicSize
        {
            get { return _orthographicSize; }
            set { _orthographicSize = value; }
        }

        /// <summary>Maps a screen pixel to the world (orthographic view centred on the camera; z is added to the camera's z).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var centre = transform.position;
            var halfHeight = _orthographicSize;
            var halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3(
                centre.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                centre.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                centre.z + position.z);
        }
    }
}
