/*
 * Start places a PrizeBackground instance under this dialog, keeping its local transform values.
 * The first child Button plays a click and destroys the dialog.
 */
using Assets.Scripts.Common;
using Assets.Scripts.General;
using UnityEngine.UI;

namespace Assets.Scripts.ArcadeUtils
{
    using UnityEngine;

    internal class GhostModeUnlockedDialog : MonoBehaviour
    {
        public PrizeBackground PrizeBackgroundPrefab;

        private Button _closeButton;

        public void Awake()
        {
            _closeButton = GetComponentInChildren<Button>();
            _closeButton.onClick.AddListener(Close);
        }

        public void Start()
        {
            PrizeBackground prizeBackground = Instantiate(PrizeBackgroundPrefab);
            prizeBackground.transform.SetParent(transform, false);
        }

        private void Close()
        {
            Click.Instance.Play();
            Destroy(gameObject);
        }
    }
}
