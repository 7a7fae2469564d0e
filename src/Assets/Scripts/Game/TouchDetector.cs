using System;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// The press detector of the game scenes. PopcornSpawnInputManager already tracks one mouse
    /// press or one finger that does not start over UI, and gives its world position; this is
    /// that input under the names the current callers use: TouchStarted and TouchEnded are its
    /// spawn-request events.
    /// </summary>
    internal class TouchDetector : PopcornSpawnInputManager
    {
        public event EventHandler TouchStarted
        {
            add { OnSpawnRequestStarted += value; }
            remove { OnSpawnRequestStarted -= value; }
        }

        public event EventHandler TouchEnded
        {
            add { OnSpawnRequestEnded += value; }
            remove { OnSpawnRequestEnded -= value; }
        }
    }
}
