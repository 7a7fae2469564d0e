// Placeholders until the other helpers' scene builders arrive; deleted then.
namespace Example.Scenes
{
    internal static class TutorialScene
    {
        internal static void Build()
        {
        }
    }

    internal static class CheckpointScene
    {
        internal static void Build()
        {
        }
    }
}
