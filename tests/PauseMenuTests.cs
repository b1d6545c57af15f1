/*
 * Checks the pause window, which Pause opens by tapping the pause button and waiting for the HELP
 * state. From there the tests turn help pages, watch the free-coins video, open About, resume
 * through a countdown, switch options off, quit with a save, buy a skill level, try the shop and
 * open the quest log. The Options, About, Upgrade, Shop and quest log windows close back to HELP.
 * OpenFromPause repeats Pause's steps and then opens one menu. Results are read from screen texts,
 * game state and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class PauseMenuTests
{
    static void Pause()
    {
        Assert.True(Host.Tap("Button-Pause"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.HELP, 2));
        Host.Wait(0.5f);
    }

    [Fact]
    public void HelpPagesTurnTheAboutScreenOpensAndClosesAndResumeCountsDown()
    {
        Runs.Enter(3);
        Runs.Go();
        Runs.JumpTrees(1);
        // Runs.Airborne puts the bird mid-jump, so the resume can be checked to carry on the
        // upward motion.
        Runs.Airborne();
        Pause(); // on the way up
        Assert.True(GameManager.Paused);
        Assert.NotNull(GameObject.Find("Help Page JUMP"));
        // The help window opens on its first page of three.
        Assert.Equal("1/3", Runs.TextOf("Page"));
        Assert.True(Host.Tap("Button Next Page"));
        Host.Wait(0.2f);
        Assert.NotNull(GameObject.Find("Help Page GLIDE"));
        Assert.Null(GameObject.Find("Help Page JUMP"));
        Assert.True(Host.Tap("Button Previous Page"));
        Host.Wait(0.2f);
        Assert.NotNull(GameObject.Find("Help Page JUMP"));

        // A watched video from the help window pays 50 coins, with a notice.
        long coins = GameManager.CoinPurse;
        Assert.True(Host.Tap("Button Free Coins"));
        Host.Wait(1f);
        Assert.Equal(coins + 50, GameManager.CoinPurse);
        Assert.Contains("50", Runs.TextOf("Notice"));
        Assert.True(Host.Tap("Button Notice Next"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Window Notification(Clone)") == null, 3));

        // About switches the state to ABOUT, and closing it returns to HELP with the screen gone.
        Assert.True(Host.Tap("Button About"));
        Assert.True(Host.WaitFor(() => GameObject.Find("About Screen(Clone)") != null && GameManager.myState == GameManager.State.ABOUT, 3));
        Host.Wait(0.5f);
        Assert.True(Host.Tap("Button Close About"));
        Assert.True(Host.WaitFor(() => GameObject.Find("About Screen(Clone)") == null && GameManager.myState == GameManager.State.HELP, 3));

        Host.Wait(0.5f);
        Assert.True(Host.Tap("Button Resume"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.COUNTDOWN_RESUME, 2));
        // Resume counts down from 3 as the continue does; 1.05 s is just past the first tick.
        Assert.Equal("3", Runs.TextOf("Countdown(Clone)"));
        Host.Wait(1.05f);
        Assert.Equal("2", Runs.TextOf("Countdown(Clone)"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 3));
        Assert.False(GameManager.Paused);
        // The body is waited on until it is awake again, so the velocity read is the resumed
        // jump's.
        Assert.True(Host.WaitFor(() => !Runs.Player.rigidbody2D.IsSleeping(), 1));
        Assert.True(Runs.Player.rigidbody2D.velocity.y > 0); // the jump goes on where it was paused
    }

    [Fact]
    public void OptionsTurnSoundAndBackgroundOffForThisAndTheNextRunAndQuitSaves()
    {
        Runs.Enter(1, coins: 7);
        Pause(); // at the title: the run does not start
        Assert.Null(GameObject.Find("Score"));
        Assert.True(Host.Tap("Button Options"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Window Options(Clone)") != null, 2));
        Host.Wait(0.5f);
        // One tap each turns sound and the background off, at once on screen and as 0 in
        // PlayerPrefs.
        Assert.True(Host.Tap("Button Sound"));
        Assert.True(Host.Tap("Button Background"));
        Host.Wait(0.2f);
        Assert.False(OptionsManager.isSoundEnabled);
        Assert.Null(GameObject.Find("Parallax Background"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.OPTIONS_AUDIO));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.OPTIONS_VISUAL));
        Assert.True(Host.Tap("Button Close Options"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.HELP, 2));
        Host.Wait(0.5f);

        // Quit leaves the run for the title and saves the purse, so the 7 coins entered are read
        // back from storage.
        Assert.True(Host.Tap("Button Quit"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu", 12));
        Assert.Equal(7, GameSaveData.LoadFromPlayerPref().GetCoinPurse());
        Assert.Equal(0, Engine.Errors);

        // A new run on Map01 starts with both options still off.
        Assert.True(Host.Tap("Button Play"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
        Host.Wait(1);
        Assert.True(Host.Tap("Button Level 1"));
        Assert.True(Host.WaitFor(() => Host.Scene == "Map01"));
        Host.Wait(1);
        Assert.Null(GameObject.Find("Parallax Background"));
        Assert.False(OptionsManager.isSoundEnabled);
    }
}

public class UpgradeAndShopTests
{
    /// <summary>
    /// Same steps as Pause, then a tap on the button, a wait for the named menu object and a
    /// second's wait before the caller taps.
    /// </summary>
    static void OpenFromPause(string button, string menu)
    {
        Assert.True(Host.Tap("Button-Pause"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.HELP, 2));
        Host.Wait(0.5f);
        Assert.True(Host.Tap(button));
        Assert.True(Host.WaitFor(() => GameObject.Find(menu) != null, 2));
        Host.Wait(1f);
    }

    [Fact]
    public void BuyingASkillLevelTakesItsCostRaisesAndSavesTheLevelAndTheNextUseHasItsStats()
    {
        // Level 10 and 1000 coins are enough to buy the shield's second level.
        Runs.Enter(10, coins: 1000);
        Runs.Go();
        OpenFromPause("Button-Upgrade", "Menu Upgrade(Clone)");
        Assert.Equal(5, Runs.All<MenuUpgradeListItem>().Length);
        SkillTable.SKILL_ID shield = SkillTable.SKILL_ID.SKILL_SHIELD;
        // The shield row shows its level 1 duration and, as the next one, its level 2 duration.
        Assert.Equal(SkillTable.GetDuration(shield, 1).ToString(), Runs.TextOf("Duration"));
        Assert.Equal(SkillTable.GetDuration(shield, 2).ToString(), Runs.TextOf("Next Duration"));

        Assert.True(Host.Tap("Button Buy Coin"));
        Host.Wait(0.1f);
        // The price is the level 2 cost, taken from the 1000 coins.
        Assert.Equal(1000 - SkillTable.GetCost(shield, 2), GameManager.CoinPurse);
        Assert.Equal(2, PlayerCharacter.GetCurrentSkillLevel(shield));
        // The new level is both live in PlayerCharacter and saved.
        Assert.Equal(2, GameSaveData.LoadFromPlayerPref().GetShieldLevel());
        // powerUp[0] holds the shield, and its duration follows the new level at once.
        Assert.Equal(SkillTable.GetDuration(shield, 2), PlayerCharacter.powerUp[0].duration);

        Assert.True(Host.Tap("Button Close"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.HELP, 2));
    }

    [Fact]
    public void WithoutTheCoinsOrTheLevelNoSkillLevelIsSold()
    {
        Runs.Enter(10, coins: 100);
        Runs.Go();
        OpenFromPause("Button-Upgrade", "Menu Upgrade(Clone)");
        // With 100 coins at level 10, no buy button appears at all.
        Assert.Null(GameObject.Find("Button Buy Coin"));

        // At level 8, 1000 coins are enough but the game level is not, so no buy button appears
        // and neither the skill level nor the purse changes.
        Runs.Enter(8, coins: 1000);
        Runs.Go();
        OpenFromPause("Button-Upgrade", "Menu Upgrade(Clone)");
        Assert.Null(GameObject.Find("Button Buy Coin"));
        Assert.Equal(1, PlayerCharacter.GetCurrentSkillLevel(SkillTable.SKILL_ID.SKILL_SHIELD));
        Assert.Equal(1000, GameManager.CoinPurse);
    }

    [Fact]
    public void TheShopListsItsProductsAndTheUnpaidStoreCreditsNothing()
    {
        Runs.Enter(1, gems: 5);
        Runs.Go();
        OpenFromPause("Button Shop", "Menu Shop(Clone)");
        MenuShopListItem[] items = Runs.All<MenuShopListItem>();
        Assert.Equal(ShopItemTable.GetItemCount(), items.Length);
        // The price shows with a dollar sign before the table's value; the first row is item 0.
        Assert.Equal("$" + ShopItemTable.GetPrice(0), items[0].textCost.text);
        Assert.Equal(ShopItemTable.GetName(0), items[0].textName.text);

        // Buy goes through the store, which credits nothing here, so the gems stay at 5.
        Assert.True(Host.Tap("Button Buy"));
        Host.Wait(0.5f);
        Assert.Equal(5, GameManager.GemPurse);
        Assert.True(Host.Tap("Button Close Shop"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.HELP, 2));

        Host.Wait(0.5f);
        // The quest log sets QUESTLOG_MENU and closes back to HELP, like the other pause menus.
        Assert.True(Host.Tap("Button Quests"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Menu Quest Log(Clone)") != null && GameManager.myState == GameManager.State.QUESTLOG_MENU, 2));
        Host.Wait(1f);
        Assert.True(Host.Tap("Button Close Quests"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.HELP, 2));
    }
}
