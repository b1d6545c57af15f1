using System;
using System.Collections.Generic;
using System.IO;
using OnePF;
using UnityEngine;
using Xunit;

public class PluginTests
{
    static bool SignIn()
    {
        SocialPlatform.Initialize();
        List<bool> answers = new List<bool>();
        SocialPlatform.ProcessSignIn(answers.Add);
        Engine.Frame(Host.FrameTime); // Play Games answers on a later frame
        Assert.Single(answers); // one answer, offline too
        return answers.TrueForAll(a => a);
    }

    [Fact]
    public void CloudSaveComesBackOnALaterStartAndOfflineSignInFails()
    {
        Start.Install();
        GameInit.InitializeGameSaveData();
        Assert.True(SignIn());
        GameManager.myGameSaveData.SetCoinPurse(1234);
        GameManager.myGameSaveData.SetGameLevel(7);
        GameManager.myGameSaveData.SetQuestMap(0, "011");
        SocialPlatform.GameSaveState(GameManager.myGameSaveData);
        Assert.True(SocialPlatform.isSaveSuccess);
        Assert.True(GameManager.CloudSaveTriggered); // the flag GameManager.Update pairs with isSaveSuccess
        Assert.False(GameManager.CloudQuestSaveTriggered);

        // A new start with more coins locally: the merge keeps the larger of each value and saves it.
        Start.Restart();
        GameInit.InitializeGameSaveData();
        GameManager.myGameSaveData.SetCoinPurse(2000);
        GameManager.myGameSaveData.SetQuestMap(0, "1"); // quest flags: the cloud's map 0 is longer, its map 1 empty
        GameManager.myGameSaveData.SetQuestMap(1, "01");
        Assert.True(SignIn());
        SocialPlatform.LoadState(GameConstants.GameDataIndex);
        Assert.True(SocialPlatform.isLoadingSuccess);
        Assert.Equal(2000, GameManager.myGameSaveData.GetCoinPurse());
        Assert.Equal(7, GameManager.myGameSaveData.GetGameLevel());
        Assert.Equal("111", GameManager.myGameSaveData.GetQuestMap(0));
        Assert.Equal("01", GameManager.myGameSaveData.GetQuestMap(1));
        Assert.Equal(2000, GameSaveData.FromString(PlayerPrefs.GetString("GAMESAVE")).GetCoinPurse());

        Start.Restart();
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Assert.False(SignIn());
        Assert.False(SocialPlatform.IsOnline);
        int failed = 0;
        SocialPlatform.FacebookSignIn(null, result => failed++);
        Assert.Equal(1, failed); // the failed login reaches its error callback
    }

    [Fact]
    public void StorePurchaseCreditsNothingAPaidOneAddsGemsSavesAndIsConsumed()
    {
        Start.Install();
        GameInit.InitializeGameSaveData();
        SocialPlatform.Initialize();
        new GameObject("InApp").AddComponent<InApp>();
        Engine.Frame(Host.FrameTime); // InApp.Start: billing init
        int failed = 0;
        Purchase consumed = null;
        OpenIABEventManager.purchaseFailedEvent += (code, message) => failed++;
        OpenIABEventManager.consumePurchaseSucceededEvent += p => consumed = p;

        InApp.PurchaseProduct("sku_gem_2usd"); // signs in first, buys on the answer
        Engine.Frame(Host.FrameTime);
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
    public void TheFirstGameOverShowsTheInterstitialALaterOneTheBanner()
    {
        TextWriter console = Console.Error;
        StringWriter log = new StringWriter(); // what the game's AdEngine logs
        Console.SetError(log);
        try
        {
            Runs.Enter(1);
            for (int run = 0; run < 4; run++)
            {
                if (run == 3) Host.Wait(600f); // the interstitial's interval, ten minutes, passes on the game over screen
                if (run > 0) { Assert.True(Host.Tap("Button Retry")); Runs.Title(); log.GetStringBuilder().Clear(); }
                Runs.Go();
                Runs.DieToThePrompt();
                Assert.True(Host.Tap("Button Skip"));
                Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT));
                Host.Wait(3f);
                Assert.Equal(run == 0 || run == 3, log.ToString().Contains("HandleInterstitialClosed")); // shown, then closed by the player
                Assert.Equal(run == 1 || run == 2, log.ToString().Contains("HandleBannerLoaded")); // the third after a retry destroyed the second's
            }
        }
        finally { Console.SetError(console); }
        Assert.Equal(0, Engine.Errors);
        PokketDemo.SharedInstance.GetVideoIncent(); // the incentivised video pays
        Assert.Equal(PokktManagerHandler.CoinsPerVideo, PokketDemo.SharedInstance.coinsEarned);

        Start.Restart(); // no ad closed yet; the network drops between the load and the show
        AdEngine.Initialize();
        AdEngine.LoadAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        AdEngine.ShowAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);
        Assert.True(AdEngine.CheckAdInterstitialIsClosed(AdEngine.AdType.INTERSTITIAL_GAME_OVER)); // a waiting caller goes on
    }
}
