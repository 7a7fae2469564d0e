// Stands in for the standard assets' camera image effects (UnityStandardAssets.ImageEffects): components
// that only hold their settings, since nothing is drawn here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : MonoBehaviour
    {
    }

    public class Fisheye : MonoBehaviour
    {
        public float strengthX;
        public float strengthY;
    }
}
