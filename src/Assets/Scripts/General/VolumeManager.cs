/*
 * Keeps one persistent object that mutes or restores three audio mixers according to the music and
 * sound-effect flags in GlobalSettings. It records each mixer's starting level once, then
 * reapplies the flags on every settings change.
 */
using Assets.Scripts.Data;
using UnityEngine;
using UnityEngine.Audio;

namespace Assets.Scripts.General
{
    class VolumeManager : MonoBehaviour
    {
        public AudioMixer MusicAudioMixer;
        public AudioMixer PopcornAudioMixer;
        public AudioMixer GeneralSFXAudioMixer;

        /// <summary>
        /// Set by the first instance to run Awake; later copies destroy their game object.
        /// </summary>
        private static VolumeManager _instance;
        private float _originalMusicVolume;
        private float _originalPopcornSFXVolume;
        private float _originalGeneralSFXVolume;

        public static VolumeManager Instance
        {
            get
            {
                return _instance;
            }
        }
        public void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
                // Read before any SetFloat, so the stored values are the mixers' own levels rather
                // than a mute.
                MusicAudioMixer.GetFloat("MusicVolume", out _originalMusicVolume);
                PopcornAudioMixer.GetFloat("PopcornSFXVolume", out _originalPopcornSFXVolume);
                GeneralSFXAudioMixer.GetFloat("GeneralSFXVolume", out _originalGeneralSFXVolume);

                // Any property change triggers a refresh, not only the audio flags.
                GlobalSettings.PropertyChanged += (sender, args) => {
                    RefreshVolume();
                };
                
                RefreshVolume();
            }
            else if (this != _instance)
            {
                Destroy(gameObject);
            }
        }

        private void RefreshVolume()
        {
            // A disabled flag writes -90; an enabled one restores the captured level. SFXEnabled
            // drives both effect mixers.
            MusicAudioMixer.SetFloat("MusicVolume", GlobalSettings.MusicEnabled ? _originalMusicVolume : -90);
            PopcornAudioMixer.SetFloat("PopcornSFXVolume", GlobalSettings.SFXEnabled ? _originalPopcornSFXVolume : -90);
            GeneralSFXAudioMixer.SetFloat("GeneralSFXVolume", GlobalSettings.SFXEnabled ? _originalGeneralSFXVolume : -90);
        }
    }
}
