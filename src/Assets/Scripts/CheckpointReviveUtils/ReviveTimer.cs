/*
 * Counts TimeLeft down from TotalTime in unscaled time, clamped at 0, and shows the remaining
 * fraction in TimerImage's fill. Unscaled time keeps it running when the time scale is 0, and
 * IsPaused freezes both the count and the fill.
 */
namespace Assets.Scripts.CheckpointReviveUtils
{
    using UnityEngine;
    using UnityEngine.UI;

    internal class ReviveTimer : MonoBehaviour
    {
        public Image TimerImage;
        public float TotalTime = 4;

        public float TimeLeft { get; set; }
        public bool IsPaused { get; set; }

        public void Awake()
        {
            TimeLeft = TotalTime;
        }

        public void Update()
        {
            if (!IsPaused)
            {
                TimeLeft = Mathf.Max(0, TimeLeft - Time.unscaledDeltaTime);
                TimerImage.fillAmount = TimeLeft / TotalTime;
            }
        }
    }
}
