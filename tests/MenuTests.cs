/*
 * Drives boot, the title screen, map selection, the daily challenge and comics as a player would,
 * after Start.Install. Start.Restart separates starts within a test. StartAt is the shared path:
 * boot, wait for the title, then tap Play and close the daily challenge window if it pops up, so
 * callers reach map selection with no window open. Checks read scene names, object names and
 * texts, and the save data both in memory and reloaded after a restart. A player level set in
 * memory opens higher maps.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Boot, title screen, map selection and comics, driven through the host as a player would.</summary>
public class MenuTests
{
    /// <summary>A new start of the game up to the scene of that name.</summary>
    internal static void StartAt(string scene)
    {
        Host.Boot();
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu", 20), "boot reaches the title screen");
        // Only "mainmenu" stops here; any other scene name ends at map selection, not at that
        // scene.
        if (scene == "mainmenu") return;
        Assert.True(Host.Tap("Button Play"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
        Host.Wait(1);
        // The daily challenge window may open on its own at map selection; it is closed so callers
        // find none open.
        if (GameObject.Find("Window Daily Challenge(Clone)") != null)
        {
            Host.Tap("Button OK");
            Host.Wait(1);
        }
    }

    [Fact]
    public void BootLoadsTablesAndSaveThenTheTitleScreenOnFirstAndLaterStarts()
    {
        Start.Install();
        Host.Boot();
        // Booting starts in the boot scene, and 2.5 s in, no save data has been loaded yet.
        Assert.Equal("boot", Host.Scene);
        Host.Wait(2.5f);
        Assert.Null(GameManager.myGameSaveData); // still the splash
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu", 20));
        Assert.True(GameInit.isDone);
        Assert.True(GameInit.firstRunEver);
        // A new install starts with 5 gems, no coins and the assistant forced on.
        Assert.Equal(5, GameManager.myGameSaveData.GetGemPurse());
        Assert.Equal(0, GameManager.myGameSaveData.GetCoinPurse());
        Assert.True(GameManager.myGameSaveData.IsForcedAssistant());
        Assert.True(AdEngine.HasAd);
        Assert.True(SocialPlatform.IsOnline);
        Assert.NotEqual("", StringTable.StringById(StringTable.STRING_ID.TXT_COINS));

        // A second boot on the same data is not a first run, and the gem purse from the first boot
        // is still 5.
        Start.Restart();
        Host.Boot();
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu", 20));
        Assert.False(GameInit.firstRunEver);
        Assert.Equal(5, GameManager.myGameSaveData.GetGemPurse());
    }

    [Fact]
    public void TitleScreenPlayOpensMapSelectionPoacherWalksInAndEscapeQuits()
    {
        Start.Install();
        StartAt("mainmenu");
        Poacher poacher = UnityEngine.Object.FindObjectOfType(typeof(Poacher)) as Poacher;
        // Position taken as the title appears and again 2.5 s later.
        float x = poacher.transform.position.x;
        Host.Wait(2.5f);
        Assert.True(poacher.transform.position.x > x, "the poacher walks in after 2 s");

        // Escape on the title asks the engine to quit; the test then restarts the game to check
        // Play.
        Host.Key("Escape");
        Assert.True(Engine.QuitRequested);

        Start.Restart();
        StartAt("mainmenu");
        Assert.True(Host.Tap("Button Play"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
    }
}

/// <summary>
/// Map selection and daily challenge tests, most of them reaching map selection through
/// MenuTests.StartAt from a fresh install.
/// </summary>
public class MapSelectTests
{
    [Fact]
    public void MapSelectionShowsPurseAndPagesAndUnlocksALockedMap()
    {
        Start.Install();
        MenuTests.StartAt("mapselect");
        // A new save shows 0 coins, 5 gems, level 1, and ?? where no highscore or quest count
        // exists yet.
        Assert.Equal("0", Runs.TextOf("Coins"));
        Assert.Equal("5", Runs.TextOf("Gems"));
        Assert.Equal("1", Runs.TextOf("Level"));
        Assert.Equal("??", Runs.TextOf("Level Highscore"));
        Assert.Equal("??/??", Runs.TextOf("Level Quests"));

        Assert.True(Host.Tap("Button Next"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Map Page 2") != null && GameObject.Find("Map Page 1") == null));
        Host.Wait(1);
        Assert.True(Host.Tap("Button Boss 2")); // needs level 15, too far to unlock
        Host.Wait(1);
        Assert.False(Host.Tap("Button Unlock"));
        Assert.True(Host.Tap("Button Close"));
        Host.Wait(1);
        Assert.True(Host.Tap("Button Prev"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Map Page 1") != null));
        Host.Wait(1);

        Assert.True(Host.Tap("Button Boss 1")); // needs level 5
        Assert.True(Host.WaitFor(() => GameObject.Find("Window Map Locked(Clone)") != null));
        Host.Wait(0.5f);
        // The locked window names the level needed.
        Assert.Contains("5", Runs.TextOf("Message"));
        Assert.True(Host.Tap("Button Unlock"));
        // Unlocking raises the game level to 5, the map's requirement.
        Assert.True(Host.WaitFor(() => GameManager.myGameSaveData.GetGameLevel() == 5));
        Host.Wait(1);
        Assert.Equal("5", Runs.TextOf("Level"));
        // After a restart the reloaded save keeps level 5, so the unlock was written to storage.
        Start.Restart();
        GameInit.InitializeGameSaveData();
        Assert.Equal(5, GameManager.myGameSaveData.GetGameLevel());
        MenuTests.StartAt("mainmenu");
        // Level 15 is set in memory only, after the save was loaded, so page 2's levels can be
        // opened.
        GameManager.myGameSaveData.SetGameLevel(15);
        Assert.True(Host.Tap("Button Play"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
        Host.Wait(1);
        Assert.True(Host.Tap("Button Next"));
        Host.Wait(2);
        // The second level button on page 2 loads Map03, and the quest manager's map index follows
        // it.
        Assert.True(Host.Tap("Button Level 2"));
        Assert.True(Host.WaitFor(() => Host.Scene == "Map03" && QuestManager.mapIndex == 3));
    }

    [Fact]
    public void AnOldInstallGetsTheBetaRewardsOnceAndHomeGoesBackToTheTitle()
    {
        Start.Install();
        // FIRST_RUN already set before the boot makes this an old install, which is offered the
        // beta rewards.
        PlayerPrefs.SetInt(GameConstants.FIRST_RUN, 1);
        MenuTests.StartAt("mapselect");
        Assert.NotNull(GameObject.Find("Window Beta Rewards(Clone)"));
        Assert.True(Host.Tap("Button Close"));
        Host.Wait(1);
        Assert.Equal("3000", Runs.TextOf("Coins"));
        Assert.Equal("35", Runs.TextOf("Gems"));
        // The flag is cleared once the rewards are paid.
        Assert.False(MapSelection.giveBetaRewards);
        Assert.Null(GameObject.Find("Window Beta Rewards(Clone)"));

        Assert.True(Host.Tap("Button OK")); // then today's challenge
        Host.Wait(1);
        Assert.True(Host.Tap("Button Home"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu"));
    }

    [Fact]
    public void DailyChallengeWindowShowsTodaysTargetAndRewards()
    {
        Start.Install();
        MenuTests.StartAt("mapselect");
        Assert.True(Host.Tap("Button Daily Challenge"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Window Daily Challenge(Clone)") != null));
        Host.Wait(0.5f);
        // Each text shows the value DailyChallenge holds, whatever today's challenge is.
        Assert.Equal(DailyChallenge.TargetScore.ToString(), Runs.TextOf("Target Score"));
        Assert.Equal(DailyChallenge.RewardCoins.ToString(), Runs.TextOf("Reward Coins"));
        Assert.Equal(DailyChallenge.RewardGems.ToString(), Runs.TextOf("Reward Gems"));
        Assert.True(Host.Tap("Button OK"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Window Daily Challenge(Clone)") == null));
    }

    [Fact]
    public void TheDailyChallengeIsOfferedOncePerDayAndClaimedOnce()
    {
        Start.Install();
        // The save and the challenge are set up directly, without a boot.
        GameInit.InitializeGameSaveData();
        DailyChallenge.Initialize();
        Assert.True(DailyChallenge.IsAvailable); // first run: a new challenge
        DailyChallenge.ClaimRewards();
        GameManager.SaveGame();
        // The install was yesterday: today's first start, and a second one, offer the next challenge.
        PlayerPrefs.SetString(GameConstants.DATETIME_LASTLAUNCHED, System.DateTime.Now.AddDays(-1).ToBinary().ToString());
        // Both starts on the new day offer the challenge, since it has not been claimed yet.
        for (int i = 0; i < 2; i++)
        {
            Start.Restart();
            GameInit.InitializeGameSaveData();
            DailyChallenge.Initialize();
            Assert.True(DailyChallenge.IsAvailable);
        }
        DailyChallenge.ClaimRewards();
        GameManager.SaveGame();

        Start.Restart(); // a second start on the same day
        GameInit.InitializeGameSaveData();
        DailyChallenge.Initialize();
        Assert.False(DailyChallenge.IsAvailable);
        Assert.True(DailyChallenge.IsRewardsClaimed);
        // Two claims move the challenge level from 1 to 3, as one claim gives 2 in the end-of-run
        // test.
        Assert.Equal(3, DailyChallenge.ChallengeLevel);
    }

    [Fact]
    public void ComicsPagesTurnAndCloseReturnsToMapSelection()
    {
        Start.Install();
        MenuTests.StartAt("mapselect");
        Assert.True(Host.Tap("Button Comic Level 1"));
        Assert.True(Host.WaitFor(() => Host.Scene == "comics"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Comic 1 Page 1") != null));
        Host.Wait(0.2f);
        Assert.True(Host.Tap("Button Next Page"));
        Host.Wait(0.2f);
        Assert.NotNull(GameObject.Find("Comic 1 Page 2"));
        Assert.Null(GameObject.Find("Comic 1 Page 1"));
        Assert.True(Host.Tap("Button Previous Page"));
        Host.Wait(0.2f);
        Assert.NotNull(GameObject.Find("Comic 1 Page 1"));
        // Three more Next taps run past the comic's last page, which returns to map selection.
        for (int i = 0; i < 3; i++) { Host.Tap("Button Next Page"); Host.Wait(0.2f); }
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
    }
}
