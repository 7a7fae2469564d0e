using System;
using UnityEngine;

namespace Assets.Scripts.DubstepUtils
{
    /// <summary>
    /// A colour as hue, saturation, brightness and alpha, each from 0 to 1.
    /// </summary>
    internal struct HSBColor
    {
        public float h;
        public float s;
        public float b;
        public float a;

        public HSBColor(float h, float s, float b, float a)
        {
            this.h = h;
            this.s = s;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// The hue wraps around, so 1.25 gives the same colour as 0.25.
        /// </summary>
        public Color ToColor()
        {
            // The hue circle is cut into six sectors; within each, one channel is at brightness,
            // one at the floor and one moves between them.
            float hue = (h - (float)Math.Floor(h)) * 6f;
            int sector = (int)hue % 6;
            float fraction = hue - (int)hue;
            float floor = b * (1f - s);
            float falling = b * (1f - s * fraction);
            float rising = b * (1f - s * (1f - fraction));

            switch (sector)
            {
                case 0:
                    return new Color(b, rising, floor, a);
                case 1:
                    return new Color(falling, b, floor, a);
                case 2:
                    return new Color(floor, b, rising, a);
                case 3:
                    return new Color(floor, falling, b, a);
                case 4:
                    return new Color(rising, floor, b, a);
                default:
                    return new Color(b, floor, falling, a);
            }
        }
    }
}
