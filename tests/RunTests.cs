using System;
using UnityEngine;
using Xunit;

/// <summary>Starting runs on the level map through the host, as a player would.</summary>
public static class Runs
{
    public static PlayerCharacter Player { get { return GameObject.Find("Player").GetComponent<PlayerCharacter>(); } }

    /// <summary>A new install at that level, through the menus into the map (or its boss map), the run's title showing.</summary>
    public static void Enter(int level, bool assistant = false, long coins = 0, long gems = 5, long exp = 0, bool boss = false)
    {
        Start.Install();
        Host.Boot();
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu", 20));
        GameManager.myGameSaveData.SetGameLevel(level);
        GameManager.myGameSaveData.SetForcedAssistant(false);
        GameManager.myGameSaveData.SetCoinPurse(coins);
        GameManager.myGameSaveData.SetGemPurse(gems);
        GameManager.myGameSaveData.SetGameExp(exp);
        GameManager.SaveGame();
        Assert.True(Host.Tap("Button Play"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
        Host.Wait(1);
        if (GameObject.Find("Window Daily Challenge(Clone)") != null) { Host.Tap("Button OK"); Host.Wait(1); }
        Assert.True(Host.Tap(boss ? "Button Boss 1" : "Button Level 1"));
        Assert.True(Host.WaitFor(() => Host.Scene == (boss ? "Map02" : "Map01")));
        Title(assistant);
    }

    /// <summary>The map's title: the controls overlay's pages, then the assistant's offer, taken or declined.</summary>
    public static void Title(bool assistant = false)
    {
        Host.Wait(1.5f);
        while (GameObject.Find("Controls Overlay(Clone)") != null) { Host.TapEmpty(); Host.Wait(0.3f); } // a page per unlocked control
        Assert.True(Host.WaitFor(() => Assistant != null && Assistant.myState == WindowGameAssistant.State.WAIT_FOR_INPUT, 5));
        Host.Wait(0.5f);
        Assert.True(Host.Tap(assistant ? "Button Assistant" : "Button Assistant Next"));
        Assert.True(Host.WaitFor(() => GameManager.listenToInput && GameManager.myState == GameManager.State.TITLE, 5));
    }

    /// <summary>The text the active object of that name shows.</summary>
    public static string TextOf(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    /// <summary>The scripts of that kind on the active objects of the scene.</summary>
    public static T[] All<T>()
    {
        var found = new System.Collections.Generic.List<T>();
        foreach (GameObject go in Engine.Objects())
            if (go.activeInHierarchy && go.GetComponent<T>() != null) found.Add(go.GetComponent<T>());
        return found.ToArray();
    }

    public static WindowGameAssistant Assistant { get { return (WindowGameAssistant)UnityEngine.Object.FindObjectOfType(typeof(WindowGameAssistant)); } }

    /// <summary>The bird stands on a tree, ready to jump.</summary>
    public static bool Standing
    {
        get { return Player.clearForJump && Player.ListeningToInput && Player.rigidbody2D.velocity.y == 0; }
    }

    /// <summary>On a tree (or dropping onto it), and a jump now lands on the next tree: it is a jump's reach
    /// ahead, or the bird is near the end of its tree.</summary>
    public static bool TimeToJump
    {
        get
        {
            if (!Player.clearForJump || !Player.ListeningToInput || Player.rigidbody2D.velocity.y > 0) return false;
            float bird = Player.transform.position.x, next = 99, edge = 99;
            foreach (GameObject tree in GameObject.Find("Trees").GetComponent<TreeGenerator>().treesList)
            {
                float d = tree.transform.position.x - bird;
                if (d > 1.3f) next = Mathf.Min(next, d);
                else if (d > -1.3f) edge = d + 1.3f; // how far the tree's end still reaches past the bird
            }
            return edge < 0.6f || (Standing && next <= 3.3f); // a tap takes two frames
        }
    }

    /// <summary>Starts the run with the first tap.</summary>
    public static void Go()
    {
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 2));
    }

    /// <summary>Plays on for that much game time, jumping whenever the bird stands on a tree.</summary>
    public static void KeepJumping(float seconds)
    {
        float end = Time.time + seconds;
        do
        {
            if (TimeToJump) Host.TapEmpty();
            else if (!Standing && GameManager.Level >= 2 && Player.ListeningToInput && Player.rigidbody2D.velocity.y < -1f
                     && Player.myState != PlayerCharacter.State.GLIDE) Host.TapEmpty(); // glide over a wide gap
            else Engine.Frame(Host.FrameTime);
        }
        while (Time.time < end && Player.myState != PlayerCharacter.State.GAMEOVER);
    }

    /// <summary>Stops playing: the first two deaths take the assistant's free revive, the third asks to continue.</summary>
    public static void DieToThePrompt()
    {
        for (int death = 0; death < 2; death++)
        {
            Assert.True(Host.WaitFor(() => Player.myState == PlayerCharacter.State.GAMEOVER, 15)); // no taps: it falls
            Assert.True(Host.WaitFor(() => Assistant != null && Assistant.myState == WindowGameAssistant.State.WAIT_FOR_INPUT, 5));
            Host.Wait(0.5f);
            Host.TapEmpty();
            Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 15));
            KeepJumping(4); // through the revived bird's halo, then it falls again
        }
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.CONTINUE_PROMPT, 15));
        Host.Wait(2f);
    }

    /// <summary>After the run: closes each done quest's window and claims the daily challenge as they show,
    /// until the condition holds.</summary>
    public static bool PastQuests(Func<bool> condition, float seconds = 20)
    {
        return Host.WaitFor(() =>
        {
            if (condition()) return true;
            if (GameManager.myState == GameManager.State.COMPLETE_QUEST) Host.TapEmpty();
            else if (GameObject.Find("Button Claim") != null) Host.Tap("Button Claim");
            return condition();
        }, seconds);
    }

    /// <summary>Plays on until the bird has just jumped off a tree.</summary>
    public static void Airborne()
    {
        Assert.True(Host.WaitFor(() => { KeepJumping(0); return Player.myState == PlayerCharacter.State.JUMP_TRAVEL && Player.rigidbody2D.velocity.y > 1f; }, 10));
    }

    /// <summary>Taps as soon as the bird stands on a tree, until it has reached that many trees.</summary>
    public static void JumpTrees(int trees)
    {
        int target = GameManager.TreesPassed + trees;
        while (GameManager.TreesPassed < target)
        {
            Assert.True(Host.WaitFor(() => TimeToJump || Player.myState == PlayerCharacter.State.GAMEOVER, 5));
            Assert.NotEqual(PlayerCharacter.State.GAMEOVER, Player.myState);
            Host.TapEmpty();
            Host.WaitFor(() => !Player.clearForJump, 1);
        }
    }
}

public class RunTests
{
    [Fact]
    public void TapStartsTheRunJumpsScoreEachTreeAndFallingOffEndsTheLife()
    {
        Runs.Enter(1);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 2));
        Runs.JumpTrees(4);
        Assert.True(GameManager.Score >= 3, "score " + GameManager.Score + " trees " + GameManager.TreesPassed);
        Assert.Equal(GameManager.Score, GameObject.Find("Score").GetComponent<TextMesh>().text == "" ? -99 : long.Parse(GameObject.Find("Score").GetComponent<TextMesh>().text));

        // No more taps: the bird lands, falls off the tree past the next one's side (no score), and the life ends.
        Assert.True(Host.WaitFor(() => Runs.Standing, 2));
        long score = GameManager.Score;
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.GAMEOVER, 5));
        Assert.Equal(score, GameManager.Score);
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.CONTINUE_PROMPT, 3));
    }

    [Fact]
    public void GlideLiftKickAndDiveAtTheirLevels()
    {
        Runs.Enter(5);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 2));
        Runs.JumpTrees(1);
        Host.TapEmpty(); // jump
        Assert.True(Host.WaitFor(() => !Runs.Player.clearForJump, 1));
        Host.Wait(0.2f);
        Host.TapEmpty(); // in the air: glide
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.GLIDE, 1));
        Host.Swipe("up");
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.PROPEL_UP_TRAVEL, 1));
        Host.Swipe("down");
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.DIVE_TRAVEL, 1));
        Assert.True(Host.WaitFor(() => Runs.Player.clearForJump || Runs.Player.myState == PlayerCharacter.State.GAMEOVER, 3));
        Assert.True(Runs.Player.clearForJump);
        Host.Swipe("right");
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.KICK_TRAVEL, 1));
        Assert.Equal(1, PlayerCharacter.GlideCount);
        Assert.Equal(1, PlayerCharacter.LiftCount);
        Assert.Equal(1, PlayerCharacter.DiveCount);
        Assert.Equal(1, PlayerCharacter.DashCount);

        GameManager.Score = 180; // the last stage's spacing, the widest
        Engine.Frame(Host.FrameTime);
        Assert.Equal(GameConstants.MIN_TREE_DISTANCE * 2f, GameObject.Find("Trees").GetComponent<TreeGenerator>().minDistance);
    }

    [Fact]
    public void AtLevelOneSwipesAndAirTapsDoNothing()
    {
        Runs.Enter(1);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 2));
        Runs.JumpTrees(1);
        Host.TapEmpty();
        Host.Wait(0.2f);
        Host.TapEmpty();
        Host.Swipe("up");
        Host.Swipe("down");
        Assert.Equal(0, PlayerCharacter.GlideCount + PlayerCharacter.LiftCount + PlayerCharacter.DiveCount);
    }

    [Fact]
    public void CoinsPickedUpAddToThePurse()
    {
        Runs.Enter(1);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 2));
        long before = GameManager.CoinPurse;
        GameObject coin = GameObject.Find("Collectibles").transform.GetChild(0).gameObject;
        coin.SetActive(true);
        coin.transform.position = Runs.Player.transform.position;
        Host.Wait(0.1f);
        Assert.Equal(before + 1, GameManager.CoinPurse);
        Host.Wait(0.5f);
        Assert.Equal(before + 1, GameManager.CoinPurse); // taken once
    }

    [Fact]
    public void TheNetPoachersCatchAndAnEagleEndTheLife()
    {
        Runs.Enter(1);
        Runs.Go();
        Poacher poacher = (Poacher)UnityEngine.Object.FindObjectOfType(typeof(Poacher));
        poacher.Appear();
        Runs.KeepJumping(10); // it walks in and catches: the bird is on its tree while the net is out
        Assert.True(poacher.myNet.Status && Runs.Player.myState == PlayerCharacter.State.GAMEOVER);

        Runs.Enter(2);
        Runs.Go();
        poacher = (Poacher)UnityEngine.Object.FindObjectOfType(typeof(Poacher));
        Runs.Airborne();
        Host.Wait(0.2f);
        Host.TapEmpty(); // a glide, in the air all through the catch
        poacher.transform.position = poacher.targetMarker.transform.position;
        poacher.myState = Poacher.State.IDLE;
        Assert.True(Host.WaitFor(() => Poacher.QuestCatchFail, 2));
        Assert.NotEqual(PlayerCharacter.State.GAMEOVER, Runs.Player.myState);

        Runs.Enter(1);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 2));
        GameManager.Score = 25; // the eagles come from score 25
        Assert.True(Host.WaitFor(() => UnityEngine.Object.FindObjectOfType(typeof(ObstacleRunAcrossScreen)) != null, 5));
        ObstacleRunAcrossScreen eagle = (ObstacleRunAcrossScreen)UnityEngine.Object.FindObjectOfType(typeof(ObstacleRunAcrossScreen));
        Host.Wait(0.1f); // its Start places it beyond the edge of the screen, in its lane
        eagle.transform.position = new Vector3(Runs.Player.transform.position.x, eagle.transform.position.y);
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.GAMEOVER, 1));
    }
}
