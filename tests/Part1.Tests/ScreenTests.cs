/*
 * Writes the progress prefs a finished round would leave, then loads the Levels or BombHit screen
 * and checks the result. The checks cover the title and next-target labels, the checkpoint and
 * high score carried forward, the mode flags for the coming stage, and which keys survive a retry,
 * a restart or a quit.
 */
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

public class ScreenTests : SceneTest
{
    /// <summary>
    /// Level, Score, LevelEndScore and HighScore are the keys the result screens read.
    /// </summary>
    static void Store(int level, int score, int levelEndScore, int highScore)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Score", score);
        PlayerPrefs.SetInt("LevelEndScore", levelEndScore);
        PlayerPrefs.SetInt("HighScore", highScore);
    }

    [Fact]
    public void AClearedStageKeepsTheCheckpointAndNextStartsTheNextStage()
    {
        Store(1, 60, 0, 20);
        Load("Levels");
        // Level 1 is cleared with 60, so the checkpoint and the high score both become 60 and the
        // shield turns on for stage 2.
        Assert.Equal(new[] { 60, 60, 1 }, new[] { PlayerPrefs.GetInt("LevelEndScore"), PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("isShield") });
        Do("wait 0.1");
        Assert.Contains("Stage 1 Clear", Labels());
        Assert.Contains("Next Target : 180", Labels());
        Do("press next", "wait 0.05");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal(new[] { 2, 180 }, new[] { PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Target") });
    }

    [Fact]
    public void AFailedStageRetriesFromTheCheckpointOrRestartsKeepingTheHighScore()
    {
        // 150 is below stage 2's target, so the stage fails, and retry puts Score back at the
        // checkpoint of 60.
        Store(2, 150, 60, 70);
        Load("Levels");
        Do("wait 0.05");
        Assert.Contains("Stage Failed", Labels());
        Do("press retry", "wait 0.05");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal(60, PlayerPrefs.GetInt("Score"));

        Load("Levels");
        Do("wait 0.05", "press restart", "wait 0.05");
        Assert.Equal("Startup", Engine.SceneName);
        // A restart deletes every key except the high score.
        Assert.Equal("HighScore", PlayerPrefs.All.Single().Key);
        Assert.Equal(70, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void BombHitRetriesTheStageWithItsModesOrStartsANewGameKeepingTheHighScore()
    {
        Store(4, 350, 300, 400);
        Load("BombHit");
        Do("wait 0.05", "press retry");
        // Retry after a bomb restores Score to the 300 checkpoint and sets all three mode flags
        // again.
        Assert.Equal(new[] { 300, 1, 1, 1 }, new[] { "Score", "isShield", "isBomb", "isBonus" }.Select(k => PlayerPrefs.GetInt(k)));
        Do("wait 0.05");
        Assert.Equal("Main", Engine.SceneName);

        Load("BombHit");
        Do("wait 0.05", "press newgame", "wait 0.05");
        Assert.Equal("Startup", Engine.SceneName);
        Assert.Equal(400, PlayerPrefs.All.Single().Value);
    }

    [Theory]
    [InlineData(1, 51, "Stage 1 Clear", "Next Target : 180")]
    [InlineData(1, 50, "Stage Failed", null)]
    [InlineData(2, 181, "Stage 2 Clear", "Next Target : 330")]
    [InlineData(3, 331, "Stage 3 Clear", "Bonus Stage")]
    [InlineData(4, 0, "Stage 4 Clear", "Next Target : 750")]
    public void AStageClearsAboveItsTargetOrEveryFourthLevel(int level, int score, string title, string next)
    {
        // A stage clears only above its target: 51 passes level 1 and 50 fails. Level 4 clears
        // even at 0, and a clear of level 3 is followed by the bonus stage.
        Store(level, score, 0, 0);
        Load("Levels");
        Do("wait 0.05");
        Assert.Contains(title, Labels());
        if (next != null) Assert.Contains(next, Labels());
    }

    [Theory]
    [InlineData(1, 0, 0, 0, 0)]
    [InlineData(2, 0, 1, 0, 0)]
    [InlineData(3, 0, 1, 1, 0)]
    [InlineData(3, 400, 1, 1, 1)]
    public void TheModesUnlockByTheComingStage(int level, int score, int shield, int bomb, int bonus)
    {
        Store(level, score, 0, 0);
        Load("Levels");
        // The flags follow the stage that comes next. A failed level 3 repeats with shield and
        // bomb on; clearing it with 400 also turns on the bonus for level 4.
        Assert.Equal(new[] { shield, bomb, bonus }, new[] { "isShield", "isBomb", "isBonus" }.Select(k => PlayerPrefs.GetInt(k)));
    }

    [Theory]
    [InlineData("Startup", "key Escape")]
    [InlineData("Levels", "press quit")]
    [InlineData("BombHit", "press quit")]
    public void QuittingKeepsOnlyTheProgressKeys(string scene, string quit)
    {
        Store(2, 150, 60, 70);
        PlayerPrefs.SetInt("Target", 180);
        PlayerPrefs.SetInt("isShield", 1);
        Load(scene);
        Do("wait 0.05", quit);
        Assert.True(Engine.Quitting);
        Restart();
        // Whichever screen quits, Score and isShield are gone after the restart, and the four
        // progress keys keep their values.
        Assert.Equal(new[] { "HighScore", "Level", "LevelEndScore", "Target" }, PlayerPrefs.All.Select(p => p.Key));
        Assert.Equal(new object[] { 70, 2, 60, 180 }, PlayerPrefs.All.Select(p => p.Value));
    }
}
