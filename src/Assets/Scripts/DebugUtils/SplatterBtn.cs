/*
 * A debug button that calls CoinSplatter.SplatterCoins each time it is clicked. The listener is
 * added in Awake.
 */
using Assets.Scripts.General;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.DebugUtils
{
    internal class SplatterBtn : MonoBehaviour
    {
        public Button Button;
        public CoinSplatter CoinSplatter;

        // Initialization
        // ---------------------------------------------------------------------
        #region Initialization
        public void Awake()
        {
            Button.onClick.AddListener(() => CoinSplatter.SplatterCoins());
        }
        #endregion
    }
}
