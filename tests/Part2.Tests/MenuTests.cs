using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void StartSeedsTheDefaultsAndShowsTheXpTargetFromPlayerLevels()
    {
        Do("wait 0.2");
        Assert.Equal(new[] { 1500, 100, 10, 0, 1 }, new[] { PlayerPrefs.GetInt("total_cash"), PlayerPrefs.GetInt("total_gold"), PlayerPrefs.GetInt("curr_energy"), PlayerPrefs.GetInt("curr_xp", -1), PlayerPrefs.GetInt("curr_lvl") });
        Assert.Equal("0/100", TextOf("Xp"));
        Assert.Equal("1500", TextOf("Cash"));
        Assert.Equal(1, Alpha("MainMenu"));
    }
}
