/*
 * Stages of a level state manager, from uninitialized through detection and stability checking to
 * finished.
 */
namespace Assets.Scripts.Game
{
    public enum LevelStateManagerState
    {
        Uninitialized,
        AwaitingDetection,
        CheckingStability,
        Finished
    }
}
