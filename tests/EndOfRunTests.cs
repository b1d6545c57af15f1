/*
 * Plays whole runs to their end and checks the results both on screen, through Runs.TextOf, and in
 * the save reloaded from PlayerPrefs. One run goes from level 1 through the escape, game over,
 * level-up, unlock notice with its help page, the daily challenge claim and Next. The other sets a
 * best score on the first map, then checks that a worse second run leaves the saved best, the
 * title's high score and the leaderboard value unchanged.
 */
using UnityEngine;
using Xunit;

public class EndOfRunTests
{
    [Fact]
    public void GameOverAwardsExperienceLevelsUpClaimsTheDailyChallengeSavesAndRetries()
    {
        // Thirty points short of the next level, which this run's escape and quests must make up
        // for the level-up to come.
        Runs.Enter(1, exp: GameConstants.EXP_REQ - 30);
        Runs.Go();
        // Twenty trees: the challenge's score, and with the twenty-jump quest, the experience for the next level: the bird escapes.
        Assert.True(Host.WaitFor(() => { Runs.KeepJumping(0); return GameManager.myState == GameManager.State.ESCAPE_SPECIAL; }, 40));
        Assert.Equal(20, GameManager.Score);
        Assert.True(Host.WaitFor(() => { Runs.KeepJumping(0); return GameManager.myState == GameManager.State.GAME_OVER; }, 20));
        // PastQuests takes the run through the quest result screens until the condition holds.
        Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.LEVEL_UP));
        Assert.Equal(2, GameManager.Level);
        Assert.Equal("2", Runs.TextOf("New Level"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.NOTIFY_UNLOCK, 5));
        Host.Wait(2f);
        Assert.Contains("glide", Runs.TextOf("Notice").ToLower());
        Assert.True(Host.Tap("Button Hint")); // the new control's help page
        Assert.True(Host.WaitFor(() => GameObject.Find("Help Page GLIDE") != null, 3));
        Host.Wait(1f);
        Assert.True(Host.Tap("Button Close Help"));
        Assert.True(Host.WaitFor(() => GameObject.Find("Window Challenge Complete(Clone)") != null, 10));
        Host.Wait(1f);
        Assert.True(Host.Tap("Button Claim"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT, 5));
        Assert.Equal("20", Runs.TextOf("Final Score"));

        // Loaded again from PlayerPrefs so each value below is what was written, not what the game
        // holds in memory.
        GameSaveData saved = GameSaveData.LoadFromPlayerPref();
        Assert.Equal(2, saved.GetGameLevel());
        // Highscore slot 0 belongs to this first map; the boss run reads slot 1.
        Assert.Equal(20, saved.GetHighscore(0));
        Assert.Equal(DailyChallenge.RewardCoins + GameManager.questGoldenBugsCount + 10, saved.GetCoinPurse()); // and the quest's
        // One claimed challenge moves the challenge level to 2.
        Assert.Equal(2, saved.GetDailyChallengeLevel());
        Assert.True(saved.IsDailyChallengeCompleted());

        Host.Wait(3f);
        Assert.True(Host.Tap("Button Next")); // after a level-up the window offers the next run
        // Either state counts as the new run having begun on Map01.
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.INIT || GameManager.myState == GameManager.State.INTRO_TIPS, 5));
        Assert.Equal("Map01", Host.Scene);
    }

    [Fact]
    public void TheMapsBestScoreIsKeptAcrossRuns()
    {
        Runs.Enter(1);
        Runs.Go();
        // Twelve trees, then a death without a continue, set the best score that the second run
        // must stay under.
        Runs.JumpTrees(12);
        Runs.DieToThePrompt();
        Assert.True(Host.Tap("Button Skip"));
        Assert.True(Runs.PastQuests(() => GameObject.Find("Window Challenge Complete(Clone)") != null));
        Host.Wait(1f);
        Assert.True(Host.Tap("Button Claim"));
        Assert.True(Host.WaitFor(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT, 20));
        long best = GameManager.Score;
        Assert.Equal(best, GameSaveData.LoadFromPlayerPref().GetHighscore(0));
        Host.Wait(3f);
        Assert.True(Host.Tap("Button Retry"));
        // Back at the title, the saved best is read into GameManager.HighScore.
        Runs.Title();
        Assert.Equal(best, GameManager.HighScore);

        Runs.Go();
        Runs.DieToThePrompt();
        Assert.True(Host.Tap("Button Skip"));
        Assert.True(Runs.PastQuests(() => GameManager.myState == GameManager.State.GAME_OVER_WAIT));
        // The second run dies without jumping, so its lower score leaves the saved best unchanged.
        Assert.True(GameManager.Score < best);
        Assert.Equal(best, GameSaveData.LoadFromPlayerPref().GetHighscore(0));
        // The leaderboard keeps the higher of the two scores under the map's leaderboard name.
        Assert.Equal(best, GooglePlayGames.PlayGamesPlatform.Instance.BestScores["leaderboard_map01"]);
        Host.Wait(3f);
        // Both buttons can be tapped on the game-over window; the share is then checked by its
        // saved flag.
        Assert.True(Host.Tap("Button Leaderboards"));
        Assert.True(Host.Tap("Button Share"));
        Host.Wait(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.FB_SHARE));
    }
}
