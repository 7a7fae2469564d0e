/*
 * Holds the fields of one push notification; the channel and recipient lists start empty, not
 * null.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Common
{
	public class PushParams
	{
		public string Alert;
		public string Title;
		public string Badge;
		public string Sound;

		public List<string> Channels = new List<string>();
		public List<string> FacebookRecipients = new List<string>();
	}
}
