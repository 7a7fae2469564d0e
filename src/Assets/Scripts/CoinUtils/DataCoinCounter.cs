/*
 * Shows the player's coin total from PlayerManager's cached data in a Text by polling it in a
 * coroutine every CounterInterval seconds. Awake sets the starting value directly. The coroutine
 * runs from enable to disable, counting increases up one coin per tick when AnimateChanges is set,
 * with an optional sound on each tick, and jumping straight down on decreases.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.CoinUtils
{
    /// <summary>
    /// Shows how many coins the player has, in a Text. It gets updated when the player data is refresh.
    /// </summary>
    internal class DataCoinCounter : MonoBehaviour
    {
        public Text CoinsText;
        public AudioSource AudioSource;

        private int _currentCoins;
        public float CounterInterval = 0.06f;
        public bool AnimateChanges = true;

        public void OnEnable()
        {
            StartTrackingPlayerData();
        }

        public void OnDisable()
        {
            // Stopping by name only works because the coroutine was started by the same string.
            StopCoroutine("Refresh");
        }
        
        public void Awake()
        {
            SetCoinValue(Data.PlayerManager.Instance.CachedPlayerDataCopy.Coins);
        }

        private void StartTrackingPlayerData()
        {
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine("Refresh");
            }
        }

        private IEnumerator Refresh()
        {
            while (true)
            {
                // Example: showing 10 with 13 cached and a 0.06 s interval, the text reaches 13
                // after three ticks, about 0.18 s, playing the sound each tick.
                if (_currentCoins < Data.PlayerManager.Instance.CachedPlayerDataCopy.Coins)
                {
                    if (!AnimateChanges)
                    {
                        SetCoinValue(Data.PlayerManager.Instance.CachedPlayerDataCopy.Coins);
                    }
                    else
                    {
                        SetCoinValue(_currentCoins + 1);
                    }

                    if (AudioSource != null)
                    {
                        AudioSource.Play();
                    }
                }
                else if (_currentCoins > Data.PlayerManager.Instance.CachedPlayerDataCopy.Coins)
                {
                    SetCoinValue(Data.PlayerManager.Instance.CachedPlayerDataCopy.Coins);
                }

                yield return new WaitForSeconds(CounterInterval);
            }
        }

        private void SetCoinValue(int value)
        {
            _currentCoins = value;
            CoinsText.text = _currentCoins.ToString(CultureInfo.InvariantCulture);
        }
    }
}
