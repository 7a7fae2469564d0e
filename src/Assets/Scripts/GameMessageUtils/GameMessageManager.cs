/*
 * Shows game messages one at a time. ShowMessage either puts the new message under this object and
 * activates it at once, or hides it and appends it to a queue. The Refresh coroutine checks the
 * queue every 0.2 seconds and, once the active message reports IsCompleted, destroys it and shows
 * the oldest queued one. Refresh runs only while this component is enabled, so queued messages
 * wait while it is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.GameMessageUtils
{
	/// <summary>
	/// Apparently objects should derive from MonoBehaviour to use coroutines.
	/// </summary>
	class GameMessageManager : MonoBehaviour
	{
		/// <summary>
		/// Queue in arrival order; index 0 is always the next message to show.
		/// </summary>
		private List<GameMessageBase> _messagesToShow = new List<GameMessageBase>(5);

		public GameMessageBase ActiveMessage { get; private set; }

		public void OnEnable()
		{
			StartCoroutine("Refresh");
		}

		public void OnDisable()
		{
			StopCoroutine("Refresh");
		}

		public void ShowMessage(GameMessageBase message, bool showImmediately = false)
		{
			// A new message waits only while another is still running; showImmediately replaces the
			// running one at once.
			if (ActiveMessage != null && !ActiveMessage.IsCompleted && !showImmediately)
			{
				// The message stays hidden until Refresh moves it under this object and activates
				// it.
				message.gameObject.SetActive(false);
				_messagesToShow.Add(message);
			}
			else
			{
				if (ActiveMessage != null)
				{
					// The replaced message's GameObject is destroyed, not just hidden, even if it
					// was still animating.
					Destroy(ActiveMessage.gameObject);
					ActiveMessage = null;
				}

				ActiveMessage = message;
				// Passing false keeps the message's local layout values instead of keeping its
				// world position.
				ActiveMessage.transform.SetParent(transform, false);
				ActiveMessage.gameObject.SetActive(true);
			}
		}

		private IEnumerator Refresh()
		{
			while (true)
			{
				if (_messagesToShow.Count > 0)
				{
					// A null ActiveMessage counts as free, so the first queued message appears on
					// the next check.
					if (ActiveMessage == null || ActiveMessage.IsCompleted)
					{
						if (ActiveMessage != null)
						{
							Destroy(ActiveMessage.gameObject);
							ActiveMessage = null;
						}

						ActiveMessage = _messagesToShow[0];
						ActiveMessage.transform.SetParent(transform, false);
						ActiveMessage.gameObject.SetActive(true);

						// Removed only after it has been shown, so the next message moves up to
						// index 0.
						_messagesToShow.RemoveAt(0);
					}
				}

				yield return new WaitForSeconds(0.2f);
			}
		}
	}
}
