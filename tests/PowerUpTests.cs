/*
 * Checks that the shield, dash and spitoon powers, started mid-air by key or button, each take
 * their coin cost from the purse, run out, and leave their button in cooldown, and that too few
 * coins or too low a level starts none. Each test first enters a level through the menus on a
 * fresh install with a set purse, using the Runs helpers. The costs and durations come from
 * PlayerCharacter.powerUp, so the checks follow whatever values that table holds.
 */
using UnityEngine;
using Xunit;

public class PowerUpTests
{
    [Fact]
    public void ShieldPowerDashAndSpitoonCostCoinsRunTheirDurationThenCoolDown()
    {
        // Level 8 with 200 coins, so the three powers can be paid for one after another in the
        // same run.
        Runs.Enter(8, coins: 200);
        Runs.Go();
        Runs.JumpTrees(1);
        PlayerCharacter pc = Runs.Player;
        // The buttons' states are read from the GameManager in the scene, while the purse is read
        // through the static GameManager.CoinPurse.
        GameManager gm = (GameManager)Object.FindObjectOfType(typeof(GameManager));

        Runs.Airborne(); // powers start in the air
        Host.Key("S");
        Assert.Equal(PlayerCharacter.PowerUp.SHIELD, pc.ActivePower);
        Assert.Equal(200 - PlayerCharacter.powerUp[0].coinCost, GameManager.CoinPurse);
        Runs.KeepJumping(PlayerCharacter.powerUp[0].duration + 1.5f); // it runs from the end of the blow
        Assert.Equal(PlayerCharacter.PowerUp.NONE, pc.ActivePower);
        Assert.Equal(Button.State.COOLDOWN, gm.ShieldButton.myState);

        Runs.Airborne();
        Host.Key("D");
        Assert.Equal(PlayerCharacter.PowerUp.DASH, pc.ActivePower);
        // The costs add up: the purse is now 200 less the shield's cost and the dash's cost.
        Assert.Equal(200 - PlayerCharacter.powerUp[0].coinCost - PlayerCharacter.powerUp[1].coinCost, GameManager.CoinPurse);
        // The dash waits up to a second for POWERDASH_TRAVEL before its duration is played out.
        Assert.True(Host.WaitFor(() => pc.myState == PlayerCharacter.State.POWERDASH_TRAVEL, 1));
        Runs.KeepJumping(PlayerCharacter.powerUp[1].duration + 0.5f);
        Assert.Equal(PlayerCharacter.PowerUp.NONE, pc.ActivePower);
        Assert.Equal(Button.State.COOLDOWN, gm.DashButton.myState);

        Runs.Airborne();
        // The purse is read again here instead of being worked out, so coins picked up during the
        // jumps above don't upset the spitoon's cost check.
        long coins = GameManager.CoinPurse;
        Assert.True(Host.Tap("Button-Spitoon"));
        Assert.Equal(PlayerCharacter.PowerUp.SPITOON, pc.ActivePower);
        Assert.Equal(coins - PlayerCharacter.powerUp[2].coinCost, GameManager.CoinPurse);
        // A straight projectile in the scene shows that the spit was fired.
        Assert.NotNull(Object.FindObjectOfType(typeof(ProjectileStraight)));
        Host.Wait(0.4f);
        Assert.Equal(PlayerCharacter.State.JUMP_TRAVEL, pc.myState); // the button's touch is no glide
        GameManager.CoinPurse = PlayerCharacter.powerUp[2].coinCost; // the coins left are its cost: still a cooldown
        Runs.KeepJumping(1.5f);
        Assert.Equal(PlayerCharacter.PowerUp.NONE, pc.ActivePower);
        Assert.Equal(Button.State.COOLDOWN, gm.SpitoonButton.myState);
        // The run must still be alive after the spitoon ends.
        Assert.NotEqual(PlayerCharacter.State.GAMEOVER, pc.myState);
    }

    [Fact]
    public void WithoutEnoughCoinsOrLevelNoPowerStarts()
    {
        // With only 5 coins, none of the keys S, D or F starts a power, and the purse stays at 5,
        // so a refused start costs nothing.
        Runs.Enter(8, coins: 5);
        Runs.Go();
        Runs.Airborne(); // powers start in the air
        Host.Key("S"); Host.Key("D"); Host.Key("F");
        Assert.Equal(PlayerCharacter.PowerUp.NONE, Runs.Player.ActivePower);
        Assert.Equal(5, GameManager.CoinPurse);

        // At level 5 the shield button is not in the scene at all, so the level limit is checked
        // by the button's absence.
        Runs.Enter(5, coins: 200);
        Runs.Go();
        Assert.Null(GameObject.Find("Button-Shield"));
    }
}
