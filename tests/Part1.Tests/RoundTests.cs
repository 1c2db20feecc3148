/*
 * Follows one round in the Main scene from set-up to end: the bottles and the waiting ball, the
 * 60-second clock or the 30-second bonus clock, a throw's velocity, time-up, and the pause, resume
 * and quit paths.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : SceneTest
{
    [Fact]
    public void ARoundSetsUpTheBottlesAndABallAndWaitsForTheFirstThrow()
    {
        Do("press startgame", "wait 2");
        Assert.All(Game.BottlePlane, b => Assert.Contains(b.GetComponent<Renderer>().material.mainTexture, Game.Bottels));
        Assert.Single(Named("Player(Clone)"));
        Assert.Equal(60, Game.timer);
        Assert.Contains("Time : 60", Labels());
    }

    [Fact]
    public void AModeFlagLastsOneRoundAndABonusRoundHasThirtySecondsWithoutShieldOrBomb()
    {
        Continue(4, 100);
        Assert.Equal(30, Game.timer);
        // The round takes the mode flags and clears them at its start, so they sum to 0 even on a
        // level that turns them on.
        Assert.Equal(0, PlayerPrefs.GetInt("isShield") + PlayerPrefs.GetInt("isBomb") + PlayerPrefs.GetInt("isBonus"));
        Assert.Contains("Bonus Stage", Labels());
        Do("wait 60");
        Assert.Empty(Named("Shield(Clone)").Concat(Named("Bomb(Clone)")));
    }

    [Fact]
    public void AThrowPushesTheBallSidewaysByTheSwipeAndTheNextBallComesOnTheFollowingFrame()
    {
        Do("press startgame", "wait 0.05", "click 100 600");
        Assert.True(Game.gameStart);
        Assert.Single(Named("Player(Clone)"));

        // A swipe to the right of the ball's screen point gives a positive x push, while the
        // forward speed stays at 10.
        Do("swipe 640 173 900 344");
        GameObject[] balls = Named("Player(Clone)");
        Assert.Equal(2, balls.Length);
        Vector3 v = balls[0].GetComponent<Rigidbody>().velocity;
        Assert.True(v.x > 3 && Math.Abs(v.z - 10) < 0.01f);
        Assert.Equal(Vector3.zero, balls[1].GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void TimeUpShowsTheSignAndOpensLevelsAfterASecondAndAHalf()
    {
        Do("press startgame", "wait 0.05", "click 100 600", "wait 59.5");
        Assert.Contains("Time : 0", Labels());
        Assert.NotNull(WaitFor("TimeUp(Clone)", 2));
        // The switch to Levels comes between 1.4 s and 1.6 s after this wait, so Main is still
        // loaded here.
        Do("wait 1.4");
        Assert.Equal("Main", UnityStub.Engine.SceneName);
        Do("wait 0.2");
        Assert.Equal("Levels", UnityStub.Engine.SceneName);
    }

    [Fact]
    public void PauseStopsTheClockResumePushesTheEndTimeAndQuitKeepsTheProgress()
    {
        Do("press startgame", "wait 0.05", "click 100 600", "wait 1", "key Escape");
        float timer = Game.timer, end = Game.endTime;
        Assert.Equal(0, Time.timeScale);
        Do("wait 3");
        Assert.Equal(timer, Game.timer);
        Do("press resume", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        // Resuming moves endTime on by roughly the 3 s spent paused, so the clock carries on from
        // where it stopped.
        Assert.InRange(Game.endTime - end, 3, 3.2f);
        Assert.True(Game.timer < timer);

        Game.OnApplicationPause();
        Do("wait 0.05", "press quit");
        Assert.True(UnityStub.Engine.Quitting);
        // Quitting keeps only these four progress keys; PlayerPrefs.All lists them in ordinal key
        // order.
        Assert.Equal(new[] { "HighScore", "Level", "LevelEndScore", "Target" }, PlayerPrefs.All.Select(p => p.Key));
    }
}
