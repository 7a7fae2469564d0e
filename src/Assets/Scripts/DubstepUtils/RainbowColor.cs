using System;
using UnityEngine;

namespace Assets.Scripts.DubstepUtils
{
    /// <summary>
    /// Runs a colour round the hue circle; other components read HSB each frame and apply it.
    /// </summary>
    internal class RainbowColor : MonoBehaviour
    {
        /// <summary>
        /// Full turns of the hue circle per second.
        /// </summary>
        public float Speed = 0.5f;

        [Range(0, 1)]
        public float Saturation = 1f;

        [Range(0, 1)]
        public float Brightness = 1f;

        public HSBColor HSB { get; private set; }

        public void Awake()
        {
            HSB = new HSBColor(0f, Saturation, Brightness, 1f);
        }

        public void Update()
        {
            // Only the fractional part is kept, so the hue wraps from 1 back to 0.
            float hue = HSB.h + Speed * Time.deltaTime;
            HSB = new HSBColor(hue - (float)Math.Floor(hue), Saturation, Brightness, 1f);
        }
    }
}
