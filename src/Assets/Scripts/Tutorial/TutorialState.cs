/*
 * Steps of the tutorial flow that TutorialGameManager.ActivateState switches between.
 */
namespace Assets.Scripts.Tutorial
{
    internal enum TutorialState
    {
        Hello,
        ShowingExamples,
        AwaitingKernelAdd,
        AddingKernels,
        CheckingFill,
        SuccessfulFill,
        Exit
    }
}
