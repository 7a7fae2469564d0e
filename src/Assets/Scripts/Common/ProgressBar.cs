/*
 * A UI bar whose image fill follows ProgressNormalized, which is kept between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Common
{
    internal class ProgressBar : MonoBehaviour
    {
        public Image foreground;
        public Text level;
        public Text levelPoints;

        private float _progressNormalized;

        public float ProgressNormalized
        {
            get { return _progressNormalized; }
            set
            {
                // Clamping means 1.4 is stored and shown as 1 and -0.2 as 0, and the getter
                // returns the clamped value.
                _progressNormalized = Mathf.Clamp(value, 0f, 1f);
                foreground.fillAmount = _progressNormalized;
            }
        }
	}
}
