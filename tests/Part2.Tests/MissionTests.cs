/*
 * Plays missions in GamePlayDesert after Mission stores the keys the scene reads: season, series,
 * the per-series level and completed count, and the time limit. The tests cover the timer format
 * and its fallback, running out of time into GameOver, level completion and series progress, hit
 * text, score and bonus, the pause menu, and death. GameStatus and the daily-mission flag written
 * during play are checked again once the tests are back in the Main scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class MissionTests : SceneTest
{
    /// <summary>Stores what the mission board would and starts GamePlayDesert.</summary>
    void Mission(float time = 90, string series = "Daily", int level = 1, int done = 2, string season = "Spring")
    {
        PlayerPrefs.SetString("GPSeason", season);
        PlayerPrefs.SetString("GPSeries", series);
        // The keys join the season and series names, for example SpringDaily_Level and
        // SpringDaily_LevelComp.
        PlayerPrefs.SetInt(season + series + "_Level", level);
        PlayerPrefs.SetInt(season + series + "_LevelComp", done);
        PlayerPrefs.SetFloat("GPTime", time);
        Restart("GamePlayDesert");
    }

    static GamePlayController Play { get { return Find<GamePlayController>(); } }

    [Theory]
    [InlineData(125.4f, "00:2:05")]
    [InlineData(0f, "00:1:29")]
    public void TheTimerShowsHoursMinutesAndSecondsAndFallsBackToNinetySeconds(float time, string shown)
    {
        // 125.4 s is shown as 00:2:05. A time of 0 falls back to 90 s, which shows 00:1:29 after
        // 0.05 s of play.
        Mission(time);
        Do("wait 0.05");
        Assert.Equal(shown, TextOf("Timer"));
    }

    [Fact]
    public void TheTimerRunsOutIntoGameOverAndTheMenuShowsTheGameOverPanel()
    {
        // Done is stored first so the test can see that failing the mission turns it back to
        // NotDone.
        GameConstants.setDailyMission("Done");
        Mission(3);
        Do("wait 2.1");
        Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
        Assert.Equal("NotDone", GameConstants.getDailyMission());
        Do("wait 1.1");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal("Mission failed", Named("GameUp Menu/Message").GetComponent<Text>().text);

        // PlayGame from Main starts the same 3 s mission again, and 1.1 s in the timer shows
        // 00:0:01.
        Do("call PlayModes.PlayGame", "wait 1.1");
        Assert.Equal("00:0:01", TextOf("Timer"));
    }

    [Fact]
    public void LevelCompletedOpensTheGameUpPanelWithTheDailyProgressStored()
    {
        Mission();
        // Completion stores GameUp and Done, raises the completed count from 2 to 3, and sets
        // 86400 s (one day) as the daily remaining time.
        Do("call GamePlayController.LevelCompleted", "wait 2.1");
        Assert.Equal(new[] { "GameUp", "Done" }, new[] { PlayerPrefs.GetString("GameStatus"), GameConstants.getDailyMission() });
        Assert.Equal(3, PlayerPrefs.GetInt("SpringDaily_LevelComp"));
        Assert.Equal(86400, PlayerPrefs.GetFloat("DailyMissionRemainingTime"));
        Do("wait 2.1");
        Assert.Equal("Mission complete", Named("GameUp Menu/Message").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData("Daily", 1, 3, 3, 0)]
    [InlineData("Daily", 5, 6, 2, 0)]
    [InlineData("Support", 3, 4, 5, 1)]
    [InlineData("Support", 10, 11, 2, 1)]
    [InlineData("Primary", 10, 11, 11, 0)]
    public void TheSeriesProgressGrowsOnlyFromItsNewestLevelAndWraps(string series, int level, int done, int after, int contracts)
    {
        // Daily level 1 with 3 done stays at 3, and Daily level 5 with 6 done drops to 2. Support
        // 3 grows from 4 to 5, and Support 10 with 11 drops to 2. Primary 10 stays at 11. Only the
        // Support rows add a game contract.
        Mission(90, series, level, done, "Snow");
        Do("call GamePlayController.LevelCompleted", "wait 2.1");
        Assert.Equal(after, PlayerPrefs.GetInt("Snow" + series + "_LevelComp"));
        Assert.Equal(contracts, GameConstants.getGameContracts());
    }

    [Fact]
    public void AHitShowsItsTextForTwoSecondsAndScoreAndBonusAddUp()
    {
        Mission();
        // A head hit shows "Head Shot" at full alpha, and it has faded to 0 after 2.1 s.
        Do("call GamePlayController.getHitPoint Head", "call GamePlayController.addBonus 5");
        Assert.Equal(1, Play.hitText.crossFadeAlpha);
        Assert.Equal(("Head Shot", 5), (TextOf("HitText"), PlayerPrefs.GetInt("LevelBonus")));
        // The scores 50 + 20 give 70, and the bonuses 5 + 10 + 0 give 15.
        Do("wait 2.1", "call GamePlayController.addScoreBonus 50 10", "call GamePlayController.addScoreBonus 20 0");
        Assert.Equal(0, Play.hitText.crossFadeAlpha);
        Assert.Equal("70", TextOf("HUD/Score"));
        Assert.Equal(new[] { 70, 15 }, new[] { PlayerPrefs.GetInt("PlayerGameScore"), PlayerPrefs.GetInt("LevelBonus") });
    }

    [Fact]
    public void ThePauseMenuResumesSetsTheSensitivityAndReplaysThroughTheLoadingBar()
    {
        Mission(60);
        // Pausing stops time, and the timer text is kept to show later that it moves again after
        // resume.
        Do("call GamePlayController.Hud pause", "wait 1");
        Assert.Equal(0, Time.timeScale);
        string shown = TextOf("Timer");
        // setValue stores the sensitivity and applies it to SmoothMouseLook, and resume removes
        // the pause menu.
        Do("call PauseMenu.setValue 0.7", "call PauseMenu.ClickButton resume", "wait 1.1");
        Assert.Equal((0.7f, 0.7f), (PlayerPrefs.GetFloat("sens"), Find<SmoothMouseLook>().sensitivity));
        Assert.Null(Named("PauseMenu"));
        Assert.NotEqual(shown, TextOf("Timer"));

        // Replay puts Loading under HUD, two steps reload GamePlayDesert, and the 60 s limit then
        // shows 00:0:59.
        Do("call GamePlayController.Hud pause", "call PauseMenu.ClickButton replay");
        Assert.Equal("HUD", Named("Loading...").transform.parent.name);
        Assert.NotNull(Named("Loading...").GetComponent<Loading>());
        Engine.Step();
        Engine.Step();
        Assert.Equal("GamePlayDesert", Engine.SceneName);
        Assert.Equal("00:0:59", TextOf("Timer"));

        // Main returns to the Main scene with GameStatus reset to NONE.
        Do("call GamePlayController.Hud pause", "call PauseMenu.ClickButton main", "wait 0.05");
        Assert.Equal(("Main", "NONE"), (Engine.SceneName, PlayerPrefs.GetString("GameStatus")));
    }

    [Fact]
    public void DamageLowersTheHealthBarShowsBloodAndDeathEndsTheMission()
    {
        Mission();
        // 30 damage leaves the health bar at 0.7 and shows blood that fades out within 2 s. The
        // remaining 70 damage kills the player and leads back to Main with GameOver stored.
        Do("call PlayerDamage.Damage 30", "wait 0.1");
        Assert.Equal(0.7f, Named("Health").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1, Named("Blood").GetComponent<Image>().crossFadeAlpha);
        Do("wait 2");
        Assert.Equal(0, Named("Blood").GetComponent<Image>().crossFadeAlpha);
        Do("call PlayerDamage.Damage 70", "wait 1.1");
        Assert.Equal("Main", Engine.SceneName);
        Assert.Equal("GameOver", PlayerPrefs.GetString("GameStatus"));
    }
}
