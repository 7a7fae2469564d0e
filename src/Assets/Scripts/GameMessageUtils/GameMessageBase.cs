using UnityEngine;

namespace Assets.Scripts.GameMessageUtils
{
	/// <summary>
	/// A message GameMessageManager can queue and show. Each message runs its own animation and
	/// reports when it is done, so the manager can replace it with the next one.
	/// </summary>
	public abstract class GameMessageBase : MonoBehaviour
	{
		public abstract bool IsCompleted { get; protected set; }
	}
}
