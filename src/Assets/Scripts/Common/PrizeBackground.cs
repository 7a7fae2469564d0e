using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Festive backdrop for a prize dialog: a sprite stretched past the screen edges and a burst of
    /// particles. Instantiated by the dialog and parented under it.
    /// </summary>
    internal class PrizeBackground : MonoBehaviour
    {
        public SpriteRenderer Background;
        public ParticleSystem ParticleSystem;

        public void Start()
        {
            // Scales the background to 110% of the screen area so its edges stay off screen.
            Background.transform.localScale = Helper.GetScaleForSize(GlobalConstants.ScreenAreaInUnits.size * 1.1f, Background);
            ParticleSystem.Play();
        }
    }
}
