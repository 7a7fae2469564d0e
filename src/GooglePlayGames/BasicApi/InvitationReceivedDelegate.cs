using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Callback for when the user receives an invitation.  The invitation object is a positively acknowledgement
    /// that a user received a given invitation, not just that an invitation has been sent.
    /// </summary>
    /// <param name="invitation">The invitation that was received.</param>
    /// <param name="shouldAutoAccept">
    /// True if the game should immediatly accept the invitation instead of waiting on explicit user approval.
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
