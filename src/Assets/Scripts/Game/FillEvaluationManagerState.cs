/*
 * Fill evaluation stages: uninitialized, awaiting detection, checking stability, finished.
 */
namespace Assets.Scripts.Game
{
    public enum FillEvaluationManagerState
    {
        Uninitialized,
        AwaitingDetection,
        CheckingStability,
        Finished
    }
}
