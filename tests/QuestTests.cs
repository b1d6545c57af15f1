/*
 * Checks that a quest met in a run sets its flag in quest map 0, pays its reward at game over,
 * survives a restart, and shows in the pause menu's log. It also checks that a quest met late in a
 * run is saved, and that an older, shorter quest map is padded. Slot turns a quest id into its
 * character position in the map string. SavedQuests reads the map back from PlayerPrefs. Log reads
 * the visible rows of the quest log from the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ID = QuestManager.QUEST_ID;

public class QuestTests
{
    /// <summary>
    /// The quest's index in QuestListTotal is its character position in the map string. IndexOf
    /// gives -1 when the quest is not in that list.
    /// </summary>
    static int Slot(ID id) { return QuestManager.QuestListTotal.IndexOf(QuestManager.GetQuestData(id)); }
    /// <summary>
    /// A fresh load from PlayerPrefs shows what was written to storage, not the save held in
    /// memory.
    /// </summary>
    static string SavedQuests { get { return GameSaveData.LoadFromPlayerPref().GetQuestMap(0); } }

    /// <summary>The quest log's rows, by description.</summary>
    static string[] Log()
    {
        // Only rows active in the hierarchy are counted, and the text is trimmed so it compares
        // equal to the plain descriptions.
        return Engine.Objects().Where(go => go.name == "Quest Item(Clone)" && go.activeInHierarchy)
            .Select(go => go.transform.Find("Description").GetComponent<TextMesh>().text.Trim()).ToArray();
    }

    /// <summary>
    /// Every quest checked through this helper rewards 10 exp, 10 coins and 1 gem. If a row is
    /// missing, the failure message lists the rows that were shown.
    /// </summary>
    static void LogSection(string button, string row)
    {
        Assert.True(Host.Tap(button));
        Assert.True(Host.WaitFor(() => Log().Contains(row) && Runs.TextOf("Quest Reward Exp") == "10", 3), button + ": " + string.Join(", ", Log()));
        Assert.Equal("10", Runs.TextOf("Quest Reward Coins"));
        Assert.Equal("1", Runs.TextOf("Quest Reward Gems"));
    }

    [Fact]
    public void AQuestMetInARunIsSavedPaidAtGameOverKeptAfterARestartAndListedInTheLog()
    {
        Runs.Enter(1);
        Runs.Go();
        Runs.JumpTrees(20);
        Assert.Equal('1', GameManager.myGameSaveData.GetQuestMap(0)[Slot(ID.JUMPTREES20)]);
        // The exp reward reaches the pool during the run, while the coins and gems are only paid
        // at game over.
        Assert.Equal(10, GameManager.expPool);

        // The quest notice's button opens the log at the quest just done.
        Assert.True(Host.Tap("Button Quest Notification"));
        Assert.True(Host.WaitFor(() => Log().Length > 0, 3));
        // currentSelection indexes the same list of rows, so the selected row is the quest just
        // done.
        Assert.Equal("Jump on 20 trees", Log()[MenuQuestLog.currentSelection]);
        Assert.True(Host.WaitFor(() => Runs.TextOf("Section") == StringTable.StringById(StringTable.STRING_ID.TXT_COMPLETED), 1));
        Assert.True(Host.Tap("Button Close Quests"));
        Host.Wait(1);
        Assert.True(Host.Tap("Button Resume"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 5));

        Runs.DieToThePrompt();
        // The purses are read before Skip, so the +10 coins and +1 gem checked below come from the
        // quest alone.
        long coins = GameManager.CoinPurse, gems = GameManager.GemPurse;
        Assert.True(Host.Tap("Button Skip"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.COMPLETE_QUEST, 20));
        Assert.Equal("Jump on 20 trees", Runs.TextOf("Quest").Trim());
        Assert.Equal(coins + 10, GameManager.CoinPurse);
        Assert.Equal(gems + 1, GameManager.GemPurse);
        Assert.True(Host.WaitFor(() => GameObject.Find("Button Quest Next") != null, 5));
        Assert.True(Host.Tap("Button Quest Next"));
        Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT));
        // By GAME_OVER_WAIT, the purse is saved and equals the purse in memory.
        Assert.Equal(GameManager.CoinPurse, GameSaveData.LoadFromPlayerPref().GetCoinPurse());

        Start.Restart();
        MenuTests.StartAt("mapselect");
        Assert.True(Host.Tap("Button Level 1"));
        Assert.True(Host.WaitFor(() => Host.Scene == "Map01"));
        Runs.Title();
        Assert.Equal('1', SavedQuests[Slot(ID.JUMPTREES20)]);
        // After the restart, the completed quest is no longer offered among the active ones.
        Assert.DoesNotContain(QuestManager.GetQuestData(ID.JUMPTREES20), QuestManager.QuestListActive);

        // The pause menu's quest log: active, locked and completed quests, each with its rewards.
        Assert.True(Host.Tap("Button-Pause"));
        Host.Wait(1);
        LogSection("Button Quests", "Outrun the poacher");
        Host.Wait(1);
        // Tapping the fifth item selects index 4, because currentSelection counts from zero.
        Host.Execute("tap Quest Item(Clone) #5");
        Host.Wait(0.1f);
        Assert.Equal(4, MenuQuestLog.currentSelection);
        Assert.DoesNotContain("Jump on 20 trees", Log());
        LogSection("Button Locked Quests", "Upgrade your shield");
        LogSection("Button Completed Quests", "Jump on 20 trees");
    }

    [Fact]
    public void AQuestMetAsTheRunEndsIsSavedWithTheOthers()
    {
        Runs.Enter(1);
        Runs.Go();
        Runs.DieToThePrompt();
        // Met in the run's last frame of play, after the quest manager's last look.
        QuestManager.GetQuestData(ID.DODGEEAGLE).status = true;
        Assert.True(Host.Tap("Button Skip"));
        Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT));
        Assert.Equal('1', SavedQuests[Slot(ID.DODGEEAGLE)]);

        // A save from when the map had fewer quests: its string grows, its progress kept.
        GameManager.myGameSaveData.SetQuestMap(0, "01");
        GameManager.SaveGame();
        Start.Restart();
        MenuTests.StartAt("mapselect");
        Assert.True(Host.Tap("Button Level 1"));
        Assert.True(Host.WaitFor(() => Host.Scene == "Map01"));
        Runs.Title();
        // With N quests, the map becomes "01" followed by N-2 zeros, keeping the first two flags.
        Assert.Equal("01".PadRight(QuestManager.QuestListTotal.Count, '0'), GameManager.myGameSaveData.GetQuestMap(0));
    }
}
