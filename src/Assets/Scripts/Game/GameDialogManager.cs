/*
 * Shows dialog objects one at a time under this manager and hides the game UI while any dialog is
 * pending. When the queue is empty and the active dialog has been destroyed, it restores the UI
 * and deactivates itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game
{
    class GameDialogManager : MonoBehaviour
    {
        public GameObject ActiveMessage { get; private set; }
        private List<GameObject> _messagesToShow = new List<GameObject>(5);
        public CanvasGroup GameUI;

        public void Update()
        {
            if (_messagesToShow.Count > 0)
            {
                // ActiveMessage is only ever set to a real object, so it reads as null only after
                // Unity has destroyed that dialog.
                if (ActiveMessage == null)
                {
                    ActiveMessage = _messagesToShow[0];
                    ActiveMessage.SetActive(true);
                    _messagesToShow.RemoveAt(0);
                }
            }
            else if (ActiveMessage == null)
            {
                GameUI.alpha = 1f;
                gameObject.SetActive(false);
            }
        }

        public void ShowDialog(GameObject message)
        {
            // The manager's own object is activated so that Update runs and drives the queue.
            gameObject.SetActive(true);
            GameUI.alpha = 0f;
            message.transform.SetParent(transform, false);
            if (ActiveMessage != null)
            {
                // Dialogs that arrive while another one is showing are parented right away, but
                // stay inactive until their turn.
                message.SetActive(false);
                _messagesToShow.Add(message);
            }
            else
            {
                ActiveMessage = message;
            }
        }
    }
}
