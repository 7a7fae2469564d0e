/*
 * Base for game-over rows that have a button; the presenter finds rows through this type to
 * animate and highlight them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GameOverRowUtils
{
    class OfferRow : MonoBehaviour
    {
        public Image Background;

        public OfferButton OfferButton;

        public Text InfoText;

        public CanvasGroup CanvasGroup;
    }
}
