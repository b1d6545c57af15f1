/*
 * Checks the in-run assistant by entering runs, tapping, and polling game state with the Runs and
 * Host helpers. The first test asks for the assistant at the title, then sees its hints hold in
 * WAIT_FOR_INPUT until a tap, a hint that slows time, and a free revive after an early death. The
 * second test levels up from five to six, closes the unlock notice with Next, and finds the
 * forced-assistant flag in the saved data.
 */
using UnityEngine;
using Xunit;

public class AssistantTests
{
    [Fact]
    public void AskedForAtTheTitleTheHintsWaitForTheirInputAndAnEarlyDeathGetsAFreeRevive()
    {
        Runs.Enter(1, assistant: true);
        Assert.True(GameAssistant.AssistantWanted);
        Runs.Go();
        Assert.True(Host.WaitFor(() => Runs.Assistant != null && Runs.Assistant.myState == WindowGameAssistant.State.WAIT_FOR_INPUT, 5));
        // The hint is read before a 2 s wait and compared after it, so a hint that moved on by
        // itself fails the test.
        string hint = GameObject.Find("Assistant Text").GetComponent<TextMesh>().text;
        Host.Wait(2f);
        Assert.NotNull(Runs.Assistant); // a tap hint waits for the tap
        Assert.Equal(hint, GameObject.Find("Assistant Text").GetComponent<TextMesh>().text);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => Runs.Assistant == null || Runs.Assistant.myState != WindowGameAssistant.State.WAIT_FOR_INPUT, 2));

        // Each hint's tap also jumps; tree 3's hint slows time and takes the tap after 1.5 s.
        Assert.True(Host.WaitFor(() =>
        {
            if (Time.timeScale < 1) return true;
            if (Runs.Assistant != null && Runs.Assistant.myState == WindowGameAssistant.State.WAIT_FOR_INPUT) Host.TapEmpty();
            return false;
        }, 20));
        // 0.8 s after time slows, the assistant is still IDLE, and within a further second it
        // waits for input, which puts the 1.5 s delay between 0.8 and 1.8 s.
        Host.Wait(0.8f);
        Assert.Equal(WindowGameAssistant.State.IDLE, Runs.Assistant.myState);
        Assert.True(Host.WaitFor(() => Runs.Assistant.myState == WindowGameAssistant.State.WAIT_FOR_INPUT, 1));

        // An early death: the assistant offers a free revive and waits for the tap.
        Runs.Enter(1);
        Runs.Go();
        // Taken before the death and compared once the resume countdown starts.
        long gems = GameManager.GemPurse;
        Assert.True(Host.WaitFor(() => Runs.Player.myState == PlayerCharacter.State.GAMEOVER, 30));
        Assert.True(Host.WaitFor(() => Runs.Assistant != null && GameObject.Find("Assistant Text").GetComponent<TextMesh>().text.Contains("gem"), 10));
        Host.Wait(2f);
        // Two seconds after the offer, the game has not gone on to the continue cutscene, so the
        // offer is waiting for the tap.
        Assert.NotEqual(GameManager.State.CONTINUE_CUTSCENE, GameManager.myState);
        Host.TapEmpty();
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.COUNTDOWN_RESUME, 15));
        Assert.Equal(gems, GameManager.GemPurse); // the free gem pays the revive
    }

    [Fact]
    public void ALevelUpToSixClosedWithNextKeepsTheShieldLessonForTheNextStart()
    {
        // One experience point short of the requirement, so any experience this run earns brings
        // the level-up to six.
        Runs.Enter(5, exp: GameConstants.EXP_REQ - 1);
        Runs.Go();
        Assert.True(Host.WaitFor(() => { Runs.KeepJumping(0); return GameManager.myState == GameManager.State.ESCAPE_SPECIAL; }, 20));
        Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.NOTIFY_UNLOCK, 40));
        Host.Wait(2f);
        Assert.True(Host.Tap("Button Notice Next"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT, 20));
        // Read back from PlayerPrefs, so the flag must have been saved, not just set in memory.
        Assert.True(GameSaveData.LoadFromPlayerPref().IsForcedAssistant());
    }
}
