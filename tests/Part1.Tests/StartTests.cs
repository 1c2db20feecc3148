using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void NewGameStoresTheFirstStageAndLoadsMainAtTheNextFrame()
    {
        // Mode flags a later stage left stored do not carry into a new game.
        foreach (string flag in new[] { "isShield", "isBomb", "isBonus" }) PlayerPrefs.SetInt(flag, 1);
        Do("press startgame");
        Assert.Equal(new[] { 0, 1, 50, 0, 0, 0 }, new[] { "Score", "Level", "Target", "isShield", "isBomb", "isBonus" }.Select(k => PlayerPrefs.GetInt(k, -1)));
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
