/*
 * Scenes named by enum; TutorialGameManager maps Main to a build index through GameHelper.
 */
namespace Assets.Scripts.Game
{
    public enum Scene
    {
        Init,
        Main,
        Arcade,
        Tutorial,
        Checkpoint,
    }
}
