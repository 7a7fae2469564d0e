// Stands in for the Play Games plugin's PlayGamesPlatform: a sign-in that accepts while the network is
// reachable, and prints what it was asked.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;

        private bool _signedIn;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayGamesPlatform();
                }
                return _instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("[PlayGames] Activate");
            return Instance;
        }

        /// <summary>
        /// Signs in at once and reports the result to the callback; it fails when the network is not reachable.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _signedIn = Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log(_signedIn ? "[PlayGames] Authenticate -> signed in" : "[PlayGames] Authenticate -> failed (offline)");
            callback(_signedIn);
        }

        public bool IsAuthenticated()
        {
            return _signedIn;
        }

        public void SignOut()
        {
            _signedIn = false;
            Debug.Log("[PlayGames] SignOut");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[PlayGames] ShowLeaderboardUI " + leaderboardId);
        }
    }
}
