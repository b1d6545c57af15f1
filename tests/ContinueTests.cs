/*
 * Checks the continue prompt after a death. With gems, Continue spends one, shows the butterfly
 * and a 3, 2, 1 countdown back to NORMAL, and a second death prompts again. With none, Continue
 * opens the shop, closing the shop returns to the prompt, and Skip leaves it. A prompt left alone
 * closes after about ten seconds. DieAndWaitForThePrompt starts the run entered just before it and
 * plays it to the prompt.
 */
using UnityEngine;
using Xunit;

public class ContinueTests
{
    static void DieAndWaitForThePrompt()
    {
        Runs.Go();
        Runs.DieToThePrompt();
    }

    [Fact]
    public void WithAGemTheButterflyRevivesTheBirdAndACountdownResumes()
    {
        Runs.Enter(1, gems: 5);
        DieAndWaitForThePrompt();
        Assert.True(Host.Tap("Button Continue"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Butterfly(Clone)") != null, 2));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.COUNTDOWN_RESUME, 10));
        // Five gems less the one the continue costs.
        Assert.Equal(4, GameManager.GemPurse);
        Assert.Equal("3", GameObject.Find("Countdown(Clone)").GetComponent<TextMesh>().text);
        // Just over one second, so the countdown has moved from 3 to 2.
        Host.Wait(1.05f);
        Assert.Equal("2", GameObject.Find("Countdown(Clone)").GetComponent<TextMesh>().text);
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NORMAL, 3));
        Assert.NotEqual(PlayerCharacter.State.GAMEOVER, Runs.Player.myState);

        // A second death asks again.
        Runs.KeepJumping(4);
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.CONTINUE_PROMPT, 15));
        Host.Wait(2f);
        Assert.NotNull(GameObject.Find("Window Continue(Clone)"));
    }

    [Fact]
    public void WithoutGemsTheShopOpensAndSkipOrTheTimerEndsTheRun()
    {
        Runs.Enter(1, gems: 0);
        DieAndWaitForThePrompt();
        Assert.True(Host.Tap("Button Continue"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.SHOP_MENU, 1));
        Host.Wait(1f);
        Assert.True(Host.Tap("Button Close Shop"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.CONTINUE_PROMPT, 2));
        Host.Wait(0.5f);
        Assert.True(Host.Tap("Button Skip"));
        Assert.True(Host.WaitFor(() => GameManager.myState != GameManager.State.CONTINUE_PROMPT, 1));

        Runs.Enter(1, gems: 0);
        DieAndWaitForThePrompt();
        // At 7 s the prompt is still up and by 10.5 s it has closed, which brackets its timeout.
        Host.Wait(7f);
        Assert.Equal(GameManager.State.CONTINUE_PROMPT, GameManager.myState);
        Host.Wait(3.5f); // past the ten seconds of the window
        Assert.NotEqual(GameManager.State.CONTINUE_PROMPT, GameManager.myState);
    }
}
