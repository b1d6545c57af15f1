using System;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Delegate to use when an invitation comes in.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
                                                    bool shouldAutoAccept);
}
