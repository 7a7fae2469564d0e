// Stand-in for UnityEngine.Quaternion: a rotation, kept here as its Euler angles in degrees.
namespace UnityEngine
{
    /// <summary>
    /// Keeps Euler degrees as given, so eulerAngles returns -90 where Unity would return 270.
    /// </summary>
    public struct Quaternion
    {
        private Vector3 _euler;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public Vector3 eulerAngles
        {
            get { return _euler; }
            set { _euler = value; }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { _euler = new Vector3(x, y, z) };
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { _euler = euler };
        }

        public override string ToString()
        {
            return "Euler" + _euler;
        }
    }
}
