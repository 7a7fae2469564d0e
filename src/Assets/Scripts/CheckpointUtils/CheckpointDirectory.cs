/*
 * Exposes the first CheckpointDirectory as a static Instance kept across scene loads by
 * DontDestroyOnLoad. Any later copy destroys its own GameObject in Awake.
 */
namespace Assets.Scripts.CheckpointUtils {
    using UnityEngine;

    internal class CheckpointDirectory : MonoBehaviour {
        private static CheckpointDirectory _instance;
        public CheckpointSequence CheckpointSequence;
        public CheckpointPacks CheckpointPacks;

        public static CheckpointDirectory Instance => _instance;

        public void Awake()
        {
            if (_instance == null) {
                _instance = this;
                DontDestroyOnLoad(this);
            }
            else if (this != _instance) {
                Destroy(gameObject);
            }
        }
    }
}
