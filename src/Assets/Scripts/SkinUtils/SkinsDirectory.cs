using Assets.Scripts.CheckpointUtils;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    /// <summary>
    /// Persists across scenes and exposes the skin list and the order in which checkpoints unlock
    /// skins. Any later copy destroys its own GameObject.
    /// </summary>
    internal class SkinsDirectory : MonoBehaviour
    {
        private static SkinsDirectory _instance;
        public SkinCollection Skins;
        public CheckpointSkinSequence CheckpointSkinSequence;

        public static SkinsDirectory Instance
        {
            get { return _instance; }
        }

        public void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }
            else if (this != _instance)
            {
                Destroy(gameObject);
            }
        }
    }
}
