using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests
{
    static BossBird eagle;
    static readonly string[] AttackClips = { "MELEE PREP", "LAUNCH_PROJECTILE", "TAIL PROJECTILE", "WHIRLPOOL PREP", "RAIN PREP" };

    /// <summary>Plays on until the condition holds; the eagle's attack clips seen meanwhile. Down to two
    /// hearts, the bird gets all five back, as a continue gives them, so it outlasts the phases.</summary>
    static HashSet<string> Fight(Func<bool> until, float seconds)
    {
        HashSet<string> seen = new HashSet<string>();
        UIPlayerLife hearts = (UIPlayerLife)UnityEngine.Object.FindObjectOfType(typeof(UIPlayerLife));
        Assert.True(Host.WaitFor(() =>
        {
            Runs.KeepJumping(0);
            string clip = eagle.GetComponent<Animator>().State;
            if (Array.IndexOf(AttackClips, clip) >= 0) seen.Add(clip);
            if (Runs.Player.life == 2) hearts.RestoreLife();
            return until();
        }, seconds));
        return seen;
    }

    /// <summary>The eagle waits at its place, less than 3 s after its last attack (it waits 4 s at least), the bird
    /// (which has no power on) that high above its middle.</summary>
    static bool InReach(float low, float high)
    {
        float above = Runs.Player.transform.position.y - eagle.transform.position.y;
        float waited = GameManager.GameTimer - (float)typeof(BossBird).GetField("attackTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(eagle);
        return eagle.myState == BossBird.State.IDLE && Runs.Player.ActivePower == PlayerCharacter.PowerUp.NONE && above > low && above < high && waited < 3;
    }

    static int Count(string name)
    {
        int n = 0;
        foreach (GameObject go in Engine.Objects()) if (go.activeInHierarchy && go.name.StartsWith(name)) n++;
        return n;
    }

    [Fact]
    public void EachFallCostsOneHeartAndOneDeathSting()
    {
        Runs.Enter(5, boss: true);
        Runs.Go();
        AudioSource.Log.Clear();
        Assert.True(Host.WaitFor(() => Runs.Player.life == 3 && Runs.Player.ListeningToInput, 30)); // no taps: it falls twice, each time revived
        Assert.Equal(2, AudioSource.Log.FindAll(clip => clip == "sting").Count);
    }

    [Fact]
    public void TheEagleComesAfterTenTreesAttacksByPhaseTakesHitsAndCombosAndFallsEndingTheRun()
    {
        Runs.Enter(8, coins: 1000, boss: true);
        Runs.Go();
        eagle = (BossBird)UnityEngine.Object.FindObjectOfType(typeof(BossBird));
        Runs.JumpTrees(10);
        Assert.Equal(BossBird.State.INVISIBLE, eagle.myState);
        Fight(() => eagle.myState == BossBird.State.IDLE, 15); // it flies in past the tenth tree, then its intro

        // Phase 1: the claw or black featherblades; a hit costs a heart.
        Assert.Subset(new HashSet<string> { "MELEE PREP", "LAUNCH_PROJECTILE" }, Fight(() => Runs.Player.life == 4, 30));
        Assert.True(Host.WaitFor(() => GameObject.Find("Heart 5") == null, 2));
        Assert.False(QuestManager.GetQuestData(QuestManager.QUEST_ID.BEATTHEBOSS_IN2MINS).status); // it still flies

        // The shield turns black featherblades back into the eagle; a spitoon bullet hits it.
        Fight(() => eagle.myState == BossBird.State.ATTACK_WAIT && eagle.GetComponent<Animator>().State == "LAUNCH_PROJECTILE", 20);
        Host.Key("S");
        Fight(() => eagle.HP < 100, 5);
        Assert.Equal(95, eagle.HP);
        Fight(() => InReach(-1, 1), 20);
        Host.Key("F");
        Fight(() => eagle.HP < 95, 3);
        Assert.Equal(94, eagle.HP);

        // The power dash: hits close together make a combo, whose count is added to the score.
        Fight(() => InReach(0.2f, 0.85f) && Runs.Player.myState == PlayerCharacter.State.GLIDE, 20); // level with its body, not its claw
        long score = GameManager.Score;
        Host.Key("D");
        Fight(() => eagle.comboManager.comboCount >= 3, 3);
        Fight(() => eagle.comboManager.comboCount == 0, 5);
        int hits = 94 - eagle.HP;
        Assert.Equal(score + 2 * hits, GameManager.Score);
        Assert.Equal(hits.ToString(), GameObject.Find("Combo Count").GetComponent<TextMesh>().text);
        Assert.Equal((float)eagle.HP / eagle.maxHP, eagle.hpBar.localScale.y, 3); // its HP bar shows what is left

        // Phase 2, from three quarters of its HP: black featherblades, and white ones from its tail (T1 to T4).
        eagle.HP = 70;
        Assert.Subset(new HashSet<string> { "LAUNCH_PROJECTILE", "TAIL PROJECTILE" },
            Fight(() => Count("BossBirdProjectile") > 0 && eagle.GetComponent<Animator>().State == "IDLE", 30)); // its first attack done
        // Phase 3, from 30 %: white featherblades, whirlpools and the rain of blades.
        eagle.HP = 30;
        Assert.Subset(new HashSet<string> { "TAIL PROJECTILE", "WHIRLPOOL PREP", "RAIN PREP" },
            Fight(() => eagle.myState == BossBird.State.ATTACK_RAIN && Count("BossBirdProjectile2") >= 4, 30));

        // At HP 0 it falls; the hearts left turn into score, its death is counted, the run ends.
        eagle.HP = 1;
        Fight(() => InReach(-1.1f, 1.1f), 40);
        Host.Key("D");
        Fight(() => GameManager.myState == GameManager.State.ESCAPE_SPECIAL && eagle.comboManager.comboCount == 0, 5);
        Assert.Equal(1, eagle.DieCount);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.QUEST_BEAT_RAZORWINGS)); // counted for the next starts
        Assert.True(QuestManager.GetQuestData(QuestManager.QUEST_ID.BEATTHEBOSS_IN2MINS).status);
        Assert.False(GameManager.questIsAvoidBlackFeatherblades || GameManager.questIsAvoidWhiteFeatherblades); // both kinds hit the bird
        int life = Runs.Player.life;
        score = GameManager.Score;
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.AWARD_EXP, 30));
        Assert.Equal(score + 10 * life, GameManager.Score);
        Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT, 60));
        Assert.Equal(GameManager.Score.ToString(), GameObject.Find("Final Score").GetComponent<TextMesh>().text);
        Assert.Equal(GameManager.Score, GameSaveData.LoadFromPlayerPref().GetHighscore(1));
        Assert.Equal(0, Count("Boss Hit") + Count("ProjectileWhirlpool")); // its hit effects and whirlpools have gone
        Assert.Equal(0, Engine.Errors);
    }
}
