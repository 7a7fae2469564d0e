using Assets.Scripts.General;
using UnityEngine;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// Opens message boxes from anywhere: each Show makes a new box from the prefab, which
    /// destroys itself once answered. Lives in the Init scene and is kept across scene loads;
    /// later copies destroy themselves.
    /// </summary>
    internal class MessageBoxLauncher : MonoBehaviour
    {
        public MessageBox MessageBoxPrefab;

        public static MessageBoxLauncher Instance { get; private set; }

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

        /// <summary>
        /// The box belongs to the scene that is loaded when it opens, so a scene load closes it
        /// without an answer. The callback may be null.
        /// </summary>
        public void Show(string text, MessageBoxButtons buttons, MessageBoxCallBack callBack,
            MessageBoxButtonOrder buttonOrder = MessageBoxButtonOrder.NegativePositive)
        {
            MessageBox messageBox = Instantiate(MessageBoxPrefab);
            messageBox.Initialize(text, buttons, callBack, buttonOrder);
        }
    }
}
