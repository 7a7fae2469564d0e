using System.ComponentModel;
using UnityEngine;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// Player settings and one-time flags, kept in PlayerPrefs as 0/1. Every change raises
    /// PropertyChanged with the property's name.
    /// </summary>
    public static class GlobalSettings
    {
        private const string SFXEnabledKey = "SFXEnabled";
        private const string MusicEnabledKey = "MusicEnabled";
        private const string RatedKey = "Rated";
        private const string ViewedTutorialKey = "ViewedTutorial";
        private const string LaunchedKey = "Launched";

        /// <summary>
        /// Read once per run: true when no earlier run has stored the launched mark.
        /// </summary>
        private static readonly bool _isFirstLaunch = CheckFirstLaunch();

        public static event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// On until switched off.
        /// </summary>
        public static bool SFXEnabled
        {
            get { return GetFlag(SFXEnabledKey, true); }
            set { SetFlag(SFXEnabledKey, value, "SFXEnabled"); }
        }

        /// <summary>
        /// On until switched off.
        /// </summary>
        public static bool MusicEnabled
        {
            get { return GetFlag(MusicEnabledKey, true); }
            set { SetFlag(MusicEnabledKey, value, "MusicEnabled"); }
        }

        public static bool Rated
        {
            get { return GetFlag(RatedKey, false); }
            set { SetFlag(RatedKey, value, "Rated"); }
        }

        public static bool ViewedTutorial
        {
            get { return GetFlag(ViewedTutorialKey, false); }
            set { SetFlag(ViewedTutorialKey, value, "ViewedTutorial"); }
        }

        /// <summary>
        /// True for the whole of the first run on this device, false in every later run.
        /// </summary>
        public static bool IsFirstLaunch
        {
            get { return _isFirstLaunch; }
        }

        private static bool CheckFirstLaunch()
        {
            if (PlayerPrefs.HasKey(LaunchedKey))
            {
                return false;
            }

            PlayerPrefs.SetInt(LaunchedKey, 1);
            return true;
        }

        private static bool GetFlag(string key, bool defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
        }

        private static void SetFlag(string key, bool value, string propertyName)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            if (PropertyChanged != null)
            {
                PropertyChanged(null, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
