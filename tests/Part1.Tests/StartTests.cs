using UnityEngine;
using UnityStub;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void NewGameStoresTheFirstStageAndLoadsMainAtTheNextFrame()
    {
        Do("press startgame");
        Assert.Equal(new[] { 0, 1, 50 }, new[] { PlayerPrefs.GetInt("Score", -1), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Target") });
        Assert.Equal("Startup", Engine.SceneName);
        Engine.Step();
        Assert.Equal("Main", Engine.SceneName);
    }

    [Fact]
    public void QuitKeepsTheProgressForTheNextStartWhereContinueResumesIt()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("LevelEndScore", 120);
        PlayerPrefs.SetInt("Target", 390);
        PlayerPrefs.SetInt("Score", 140);
        Restart();
        Do("press quit");
        Assert.True(Engine.Quitting);

        Restart();
        Assert.False(PlayerPrefs.HasKey("Score"));
        Do("press continue", "wait 0.05");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal(120, PlayerPrefs.GetInt("Score"));
        Assert.Equal(390, PlayerPrefs.GetInt("Target"));
        // Level 3 turns on the shield and the bomb; the round takes them at its start.
        Assert.Equal(0, PlayerPrefs.GetInt("isShield") + PlayerPrefs.GetInt("isBomb"));
        Assert.Contains("Level : 3", Labels());
    }
}
