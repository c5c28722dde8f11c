using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Called when an invitation is received.
    /// </summary>
    /// <param name="invitation">The invitation that was received.</param>
    /// <param name="shouldAutoAccept">Whether the invitation should be auto accepted.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
