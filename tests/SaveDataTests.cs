/*
 * Fills every field of a GameSaveData, writes it as text with ToString, parses that text with
 * FromString, and requires the parsed copy to write out exactly the same text. It then spot-checks
 * several fields through their getters.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void SaveStringRoundTripKeepsEveryField()
    {
        Start.Install();
        GameSaveData d = new GameSaveData();
        GameManager.myGameSaveData = d; // ToString writes the game's current save
        d.SetCoinPurse(1234); d.SetGemPurse(56); d.SetGameLevel(7); d.SetGameExp(890);
        d.SetShieldLevel(2); d.SetPowDashLevel(3); d.SetSpitoonLevel(1); d.SetTailUpgradeLvl(2); d.SetFeetUpgradeLvl(4);
        // Putting commas inside a quest map checks that they come back unchanged, as the assert on
        // GetQuestMap(0) requires.
        d.SetHighscore(0, 321); d.SetHighscore(1, 45); d.SetQuestMap(0, "1,0,1");
        d.SetPremiumAppStatus('Y'); d.SetForcedAssistant(false); d.SetDailyChallengeLevel(3); d.SetDailyChallengeCompleted(true);
        d.SetQuestVersion("2.0"); d.SetOfferwallTimerCoins(30); d.SetIsAwardBonus(1);

        string text = d.ToString();
        GameSaveData back = GameSaveData.FromString(text);
        // The parsed copy must become the current save before its ToString call. Otherwise
        // ToString would write d again, and the text comparison would prove nothing.
        GameManager.myGameSaveData = back;
        Assert.Equal(text, back.ToString());
        Assert.Equal(1234, back.GetCoinPurse());
        Assert.Equal(56, back.GetGemPurse());
        Assert.Equal(7, back.GetGameLevel());
        Assert.Equal(321, back.GetHighscore(0));
        Assert.Equal("1,0,1", back.GetQuestMap(0));
        Assert.Equal('Y', back.GetPremiumAppStatus());
        Assert.True(back.IsDailyChallengeCompleted());
        Assert.Equal(3, back.GetDailyChallengeLevel());
    }
}
