/*
 * Hooks the game manager's game-over event and shuts down the active skin's audio when it fires.
 */
using Assets.Scripts.SkinUtils;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class GameAudioController : MonoBehaviour
    {
        public GameManagerBase GameManager;
        public SkinAssetsManager SkinAssetsManager;

        public void Start()
        {
            // Subscribed in Start, so both inspector references must be assigned by then. No
            // matching unsubscribe exists in this class.
            GameManager.OnGameOver += OnGameOver;
        }

        private void OnGameOver(object sender, GameOverEventArgs eventArgs)
        {
            // Every skin sound but the ambience player stops; the ambience player then plays the
            // game-over sound, or goes silent on a quit.
            var ambiencePlayer = SkinAssetsManager.ActiveInstantiator.AmbiencePlayer.GetComponent<AudioSource>();
            // By default GetComponentsInChildren returns only components on active objects,
            // including the instantiator's own object, so sources on inactive children are not
            // stopped.
            foreach (var source in SkinAssetsManager.ActiveInstantiator.GetComponentsInChildren<AudioSource>())
            {
                if (source != null && source != ambiencePlayer)
                {
                    source.Stop();
                }
            }

            if (eventArgs.GameOverReason != GameOverReason.Quit)
            {
                SkinAssetsManager.ActiveInstantiator.AmbiencePlayer.PlayGameOver();
            }
            else
            {
                SkinAssetsManager.ActiveInstantiator.AmbiencePlayer.StopAllSounds();
            }
        }
    }
}
