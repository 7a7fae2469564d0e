/*
 * The two display weights for in-game messages: subtle or prominent.
 */
namespace Assets.Scripts.Game
{
    public enum GameMessageType
    {
        Subtle,
        Prominent
    }
}
