/*
 * Holds the inspector references for an offer row's button and its background and foreground
 * images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverRowUtils
{
    class OfferButton : MonoBehaviour
    {
        public Image Background;

        public Image Foreground;

        public Button Button;
    }
}
