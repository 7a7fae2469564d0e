/*
 * Shows this icon only while a stored revive is available. It rechecks in Awake and again whenever
 * ReviveManager raises ReviveActivated. Start tints the image red, keeping its alpha, and after a
 * 3-second delay tweens it back to its original color over 1.6 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CheckpointReviveUtils
{
    internal class AvailableReviveIcon : MonoBehaviour
    {
        public ReviveManager ReviveManager;

        private Image _image;

        public void Awake()
        {
            Refresh();
            ReviveManager.ReviveActivated += (sender, args) => { Refresh(); };
        }

        public void Start()
        {
            _image = GetComponent<Image>();
            Color color = _image.color;
            _image.color = new Color(1, 0, 0, color.a);
            _image.DOColor(color, 1.6f)
                .SetEase(Ease.OutQuad)
                .SetDelay(3f);
        }

        private void Refresh()
        {
            gameObject.SetActive(ReviveManager.IsReviveAvailableForUse());
        }
    }
}
