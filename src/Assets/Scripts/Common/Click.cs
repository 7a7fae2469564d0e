using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Plays the button click sound. Lives in the Init scene and is kept across scene loads;
    /// later copies destroy themselves.
    /// </summary>
    internal class Click : MonoBehaviour
    {
        public AudioSource AudioSource;

        public static Click Instance { get; private set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void Play()
        {
            AudioSource.Play();
        }
    }
}
