namespace Assets.Scripts.Game
{
    /// <summary>
    /// Why a session ended; Retry is listed as a reason alongside Quit and Fail.
    /// </summary>
    public enum GameOverReason
    {
        Quit,
        Fail,
        Retry,
        // The older fill judge's reasons (LevelEvaluationManager, GameOverPanel); the current
        // managers raise none of them.
        Timeout,
        PopcornOverflow,
        InsuffiecentPopcorn
    }
}
