/*
 * Checks the static tables against fixed values: string texts, word wrapping, skill stats per
 * level, shop items, and the daily challenge of a fresh save. Each test calls Start.Install first,
 * so statics and PlayerPrefs start as on a new install. Each test then initializes the tables it
 * reads, with StringTable ahead of SkillTable and ShopItemTable.
 */
using System;
using Xunit;

public class TablesTests
{
    [Fact]
    public void EveryStringIdHasAText()
    {
        Start.Install();
        StringTable.Initialize();
        // The loop walks every id below COUNT, so an id placed after COUNT would go unchecked. The
        // failing id's name is the assertion message.
        for (int i = 0; i < (int)StringTable.STRING_ID.COUNT; i++)
            Assert.False(string.IsNullOrEmpty(StringTable.StringById((StringTable.STRING_ID)i)), ((StringTable.STRING_ID)i).ToString());
        Assert.Equal("Jump on 20 trees", StringTable.StringById(StringTable.STRING_ID.TXT_QUEST_JUMPTREES20));
        Assert.Equal("Sign in to Google Play", StringTable.StringById(StringTable.STRING_ID.TXT_QUEST_SIGNINACCNT));
        // The locked-map message must hold exactly one '~', which splits it into two parts.
        Assert.Equal(2, StringTable.StringById(StringTable.STRING_ID.TXT_MSG_MAP_LOCKED).Split('~').Length);
    }

    [Fact]
    public void WrapBreaksLinesAtWordsThatDoNotFit()
    {
        Start.Install();
        // At width 10, "aaaa bbbb " fills the first line, so "cccc" starts a new one. Every word
        // keeps a trailing space, the last word included.
        Assert.Equal("aaaa bbbb " + Environment.NewLine + "cccc ", StringTable.Wrap("aaaa bbbb cccc", 10));
        Assert.Equal("aaaa ", StringTable.Wrap("aaaa", 10));
        // Empty input gives an empty string, not a lone space.
        Assert.Equal("", StringTable.Wrap("", 10));
    }

    [Fact]
    public void SkillStatsByLevel()
    {
        Start.Install();
        StringTable.Initialize();
        SkillTable.Initialize();
        Assert.Equal(6, SkillTable.GetReqLevel(SkillTable.SKILL_ID.SKILL_SHIELD, 1));
        Assert.Equal(7, SkillTable.GetReqLevel(SkillTable.SKILL_ID.SKILL_POWERDASH, 1));
        Assert.Equal(8, SkillTable.GetReqLevel(SkillTable.SKILL_ID.SKILL_SPITOON, 1));
        Assert.Equal(4, SkillTable.GetReqLevel(SkillTable.SKILL_ID.SKILL_DASH, 1));
        Assert.Equal(2, SkillTable.GetReqLevel(SkillTable.SKILL_ID.SKILL_GLIDE, 1));

        SkillTable.SKILL_ID shield = SkillTable.SKILL_ID.SKILL_SHIELD;
        Assert.Equal("Shield", SkillTable.GetSkillName(shield));
        Assert.Equal(3, SkillTable.GetMaxLevel(shield));
        Assert.Equal(10, SkillTable.GetCoolDown(shield));
        // The second argument is the skill level. Shield needs player level 6 for its level 1 and
        // 10 for level 2, and its duration grows from 5 to 10 by level 3.
        Assert.Equal(10, SkillTable.GetReqLevel(shield, 2));
        Assert.Equal(5f, SkillTable.GetDuration(shield, 1));
        Assert.Equal(10f, SkillTable.GetDuration(shield, 3));
        Assert.Equal(2, SkillTable.GetEndurance(shield, 2));
        Assert.Equal(20, SkillTable.GetCoinCost(shield, 1));
        Assert.Equal(300, SkillTable.GetCost(shield, 2));
        Assert.Equal(3, SkillTable.GetStrength(SkillTable.SKILL_ID.SKILL_POWERDASH, 3));
        Assert.Equal(0.5f, SkillTable.GetDuration(SkillTable.SKILL_ID.SKILL_DASH, 1));
    }

    [Fact]
    public void ShopItemNamePriceAndProduct()
    {
        Start.Install();
        StringTable.Initialize();
        ShopItemTable.Initialize();
        Assert.Equal(5, ShopItemTable.GetItemCount());
        Assert.Equal("20 Gems ", ShopItemTable.GetName(0));
        Assert.Equal("0.99", ShopItemTable.GetPrice(0));
        Assert.Equal("sku_gem_1usd", ShopItemTable.GetProductID(0));
        // Indexes 0 to 4 cover the five items.
        Assert.Equal("sku_coin_2usd", ShopItemTable.GetProductID(4));
    }

    [Fact]
    public void DailyChallengeForTheCurrentLevel()
    {
        Start.Install();
        // Save data is set up before DailyChallenge, which on a fresh install sits at level 1.
        GameInit.InitializeGameSaveData();
        DailyChallenge.Initialize();
        Assert.Equal(1, DailyChallenge.ChallengeLevel);
        Assert.Equal(20, DailyChallenge.TargetScore);
        Assert.Equal(100, DailyChallenge.RewardCoins);
        Assert.Equal(1, DailyChallenge.RewardGems);
    }
}
