/*
 * Three game manager states: idle, playing, game over.
 */
namespace Assets.Scripts.Game
{
    internal enum GameManagerState
    {
        Idle,
        Playing,
        GameOver
    }
}
