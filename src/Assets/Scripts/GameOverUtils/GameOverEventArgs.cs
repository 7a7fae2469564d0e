/*
 * Passes the reason a game ended to event handlers; the reason is set once, in the constructor.
 */
using System;
using Assets.Scripts.Game;

namespace Assets.Scripts.GameOverUtils
{
	class GameOverEventArgs : EventArgs
	{
		public GameOverEventArgs(GameOverReason arcadeGameOverReason)
		{
			ArcadeGameOverReason = arcadeGameOverReason;
		}

		public GameOverReason ArcadeGameOverReason { get; private set; }
	}
}
