/*
 * Keeps one scene-surviving instance of this component on iOS and destroys its object elsewhere.
 */
using UnityEngine;
using Assets.Scripts.Common;

namespace Assets.Scripts.GameCenterUtils
{
    class GameCenterStatsReporter : MonoBehaviour
    {
        public static GameCenterStatsReporter Instance { get; private set; }

        public void Awake()
        {
            if (Helper.IsOniOS() && Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(this.gameObject);
            }
            else
            {
                // Removes the whole game object, not just this component, on other platforms or
                // for duplicates.
                Destroy(gameObject);
            }
        }

        public void ReportPlayerStats()
        {

        }
    }
}
