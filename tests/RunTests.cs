using System;
using UnityEngine;
using Xunit;

/// <summary>Starting runs on the level map through the host, as a player would.</summary>
public static class Runs
{
    public static PlayerCharacter Player { get { return GameObject.Find("Player").GetComponent<PlayerCharacter>(); } }

    /// <summary>A new install at that level, through the menus into the map, the run's title showing.</summary>
    public static void Enter(int level, bool assistant = false, long coins = 0, long gems = 5)
    {
        Start.Install();
        Host.Boot();
        Assert.True(Host.WaitFor(() => Host.Scene == "mainmenu", 20));
        GameManager.myGameSaveData.SetGameLevel(level);
        GameManager.myGameSaveData.SetForcedAssistant(assistant);
        GameManager.myGameSaveData.SetCoinPurse(coins);
        GameManager.myGameSaveData.SetGemPurse(gems);
        GameManager.SaveGame();
        Assert.True(Host.Tap("Button Play"));
        Assert.True(Host.WaitFor(() => Host.Scene == "mapselect"));
        Host.Wait(1);
        if (GameObject.Find("Window Daily Challenge(Clone)") != null) { Host.Tap("Button OK"); Host.Wait(1); }
        Assert.True(Host.Tap("Button Level 1"));
        Assert.True(Host.WaitFor(() => Host.Scene == "Map01"));
        Host.Wait(1.5f);
        if (GameObject.Find("Controls Overlay(Clone)") != null) { Host.TapEmpty(); Host.Wait(0.5f); }
        if (assistant) return;
        // The title asks whether the assistant should help: no.
        Assert.True(Host.WaitFor(() => GameObject.Find("Button Assistant Next") != null, 5));
        Host.Wait(0.5f);
        Assert.True(Host.Tap("Button Assistant Next"));
        Assert.True(Host.WaitFor(() => GameManager.listenToInput && GameManager.myState == GameManager.State.TITLE, 5));
    }

    /// <summary>Taps as soon as the bird stands on a tree, until it has reached that many trees.</summary>
    public static void JumpTrees(int trees)
    {
        int target = GameManager.TreesPassed + trees;
        while (GameManager.TreesPassed < target)
        {
            Assert.True(Host.WaitFor(() => Player.clearForJump || Player.myState == PlayerCharacter.State.GAMEOVER, 5));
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

        // No more taps: the bird falls off the tree and the life ends.
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.GAMEOVER, 5));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.CONTINUE_PROMPT, 3));
    }
}
