namespace GooglePlayGames.BasicApi.Multiplayer {
    /// <summary>
    /// Callback for a turn based match. Instead of specifically saying why
    /// a match went through, it says whether you should "launch" into it by launching
    /// a rich UI or updating the board. The semantics of when to launch is left to
    /// the developer (the reason was removed to have platform parity).
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
