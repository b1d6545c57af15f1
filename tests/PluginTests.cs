using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GooglePlayGames;
using OnePF;
using UnityEngine;
using Xunit;

public class PluginTests
{
    const float Frame = 1f / 60f;

    static bool SignIn()
    {
        SocialPlatform.Initialize();
        List<bool> answers = new List<bool>();
        SocialPlatform.ProcessSignIn(answers.Add);
        Engine.Frame(Frame); // Play Games answers on a later frame
        Assert.NotEmpty(answers);
        return answers.TrueForAll(a => a);
    }

    [Fact]
    public void J18_CloudSaveComesBackOnALaterStartLeaderboardKeepsTheBestAndOfflineSignInFails()
    {
        Start.Install();
        GameInit.InitializeGameSaveData();
        Assert.True(SignIn());
        GameManager.myGameSaveData.SetCoinPurse(1234);
        GameManager.myGameSaveData.SetGameLevel(7);
        SocialPlatform.GameSaveState(GameManager.myGameSaveData);
        Assert.True(SocialPlatform.isSaveSuccess);
        Assert.True(GameManager.CloudSaveTriggered); // the flag GameManager.Update pairs with isSaveSuccess
        Assert.False(GameManager.CloudQuestSaveTriggered);

        SocialPlatform.PostToLeaderboard(GameConstants.TEST_LEADERBOARDID, 120);
        SocialPlatform.PostToLeaderboard(GameConstants.TEST_LEADERBOARDID, 80);
        Assert.Equal(120, PlayGamesPlatform.Instance.BestScores[GameConstants.TEST_LEADERBOARDID]);

        // A new start with more coins locally: the merge keeps the larger of each value and saves it.
        Start.Restart();
        GameInit.InitializeGameSaveData();
        GameManager.myGameSaveData.SetCoinPurse(2000);
        Assert.True(SignIn());
        SocialPlatform.LoadState(GameConstants.GameDataIndex);
        Assert.True(SocialPlatform.isLoadingSuccess);
        Assert.Equal(2000, GameManager.myGameSaveData.GetCoinPurse());
        Assert.Equal(7, GameManager.myGameSaveData.GetGameLevel());
        Assert.Equal(2000, GameSaveData.FromString(PlayerPrefs.GetString("GAMESAVE")).GetCoinPurse());

        Start.Restart();
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Assert.False(SignIn());
        Assert.False(SocialPlatform.IsOnline);
    }

    [Fact]
    public void J13_StorePurchaseCreditsNothingAPaidOneAddsGemsSavesAndIsConsumed()
    {
        Start.Install();
        GameInit.InitializeGameSaveData();
        SocialPlatform.Initialize();
        new GameObject("InApp").AddComponent<InApp>();
        Engine.Frame(Frame); // InApp.Start: billing init
        int failed = 0;
        Purchase consumed = null;
        OpenIABEventManager.purchaseFailedEvent += (code, message) => failed++;
        OpenIABEventManager.consumePurchaseSucceededEvent += p => consumed = p;

        InApp.PurchaseProduct("sku_gem_2usd"); // signs in first, buys on the answer
        Engine.Frame(Frame);
        OpenIAB.purchaseProduct("sku_gem_2usd"); // as MenuShop buys
        Assert.Equal(2, failed);
        Assert.Equal(5, GameManager.myGameSaveData.GetGemPurse());

        OpenIABEventManager.purchaseSucceededEvent(Purchase.CreateFromSku("sku_gem_2usd"));
        Assert.Equal(55, GameManager.myGameSaveData.GetGemPurse());
        Assert.Equal("sku_gem_2usd", consumed.Sku);
        Start.Restart();
        GameInit.InitializeGameSaveData();
        Assert.Equal(55, GameManager.myGameSaveData.GetGemPurse());
    }

    [Fact]
    public void J19_GameOverAdsLoadAndShowAndAWatchedVideoPaysFiftyCoinsWithANotice()
    {
        Start.Install();
        GameInit.InitializeGameSaveData();
        TextWriter console = Console.Out;
        StringWriter screen = new StringWriter();
        Console.SetOut(screen);
        try
        {
            AdEngine.Initialize();
            AdEngine.LoadAdBanner(AdEngine.AdType.BANNER_GAME_OVER, true); // as GameManager.AdThread
            AdEngine.LoadAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);
            Assert.True(AdEngine.CheckAdInterstitialIsLoaded(AdEngine.AdType.INTERSTITIAL_GAME_OVER));
            AdEngine.ShowAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);
            Assert.False(AdEngine.CheckAdInterstitialIsClosed(AdEngine.AdType.INTERSTITIAL_GAME_OVER));
            Engine.Frame(Frame); // the player closes it
            Assert.True(AdEngine.CheckAdInterstitialIsClosed(AdEngine.AdType.INTERSTITIAL_GAME_OVER));
        }
        finally { Console.SetOut(console); }
        Assert.Contains("[Ads] banner", screen.ToString());
        Assert.Contains("[Ads] interstitial", screen.ToString());

        // The button's texts come from StringTable; its ids stand in for the Strings data.
        typeof(StringTable).GetField("stringCollection", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, Enum.GetNames(typeof(StringTable.STRING_ID)));
        new GameObject("VideoOfferwallProvider").AddComponent<PokketDemo>();
        GameObject go = new GameObject("Button Video");
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Animator>();
        ButtonVideoOfferwall button = go.AddComponent<ButtonVideoOfferwall>();
        button.label = go.AddComponent<TextMesh>();
        Engine.Frame(Frame); // Start: the button finds the provider, which has a video
        Assert.True(go.activeSelf);
        Assert.True(button.StartVideoOffer());
        Assert.Equal(50, GameManager.CoinPurse);
        string notice = (string)typeof(GameManager).GetField("notificationText", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Contains("50", notice);
        Assert.Equal(0, Engine.Errors);
    }
}
