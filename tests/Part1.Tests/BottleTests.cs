/*
 * Plays rounds in the Main scene by swiping at bottle positions. Each test checks what a hit, a
 * miss or a near miss leaves behind: the broken texture, the pop-ups, the wobble animation and the
 * Score and IncrementScore prefs. Further tests cover the reset of a fully broken row and the
 * respawn in a bonus round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BottleTests : SceneTest
{
    [Fact]
    public void AHitBreaksTheBottleScoresTheStreakAndAMissResetsIt()
    {
        Do("press startgame", "wait 0.05");
        Throw(3);
        Do("wait 1.5");
        Assert.True(Game.BootleHits[3]);
        Assert.Contains(Game.BottlePlane[3].GetComponent<Renderer>().material.mainTexture, Game.BrokenBottels);
        Assert.Equal("1", Named("ScorePop(Clone)").Single().GetComponent<TextMesh>().text);
        Assert.Single(Named("YesPop(Clone)"));
        Assert.Single(Named("BrokeAnimation(Clone)"));
        // The streak reads 2 after the first hit, so the second hit below adds 2 and Score goes
        // from 1 to 3.
        Assert.Equal(2, PlayerPrefs.GetInt("IncrementScore"));

        Throw(1);
        Do("wait 1.5");
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
        Assert.Equal(3, PlayerPrefs.GetInt("IncrementScore"));

        // This point lies off the row, so the throw misses: Score stays 3 and the streak falls
        // back to 1.
        Throw(new Vector3(9, 0, 2));
        Do("wait 1.5");
        Assert.Equal(3, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("IncrementScore"));
    }

    [Fact]
    public void FourPointsOrMoreShowBravo()
    {
        Do("press startgame", "wait 0.05");
        // A streak of 4 makes this hit worth 4 points, which shows the Bravo pop-up instead of
        // Yes.
        PlayerPrefs.SetInt("IncrementScore", 4);
        Throw(0);
        Do("wait 1.2");
        Assert.Equal(4, PlayerPrefs.GetInt("Score"));
        Assert.Single(Named("BravoPop(Clone)"));
        Assert.Empty(Named("YesPop(Clone)"));
    }

    [Theory]
    [InlineData(0.6f, "Play LeftAnimate")]
    [InlineData(-0.6f, "Play RightAnimate")]
    public void ANearMissWobblesTheBottle(float offset, string wobble)
    {
        Do("press startgame", "wait 0.05");
        // The throw is aimed beside bottle 2, not at it, and the sign of offset decides which
        // wobble plays.
        Throw(Game.BottlePlane[2].transform.position + new Vector3(offset * 12.42f / 12.32f, 0, 0));
        Do("wait 1.2");
        Assert.False(Game.BootleHits[2]);
        Assert.Equal(wobble, Game.BottlePlane[2].GetComponent<Animation>().played);
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void BreakingTheWholeRowBringsStarsAndANewRowASecondLater()
    {
        Do("press startgame", "wait 0.05");
        for (int i = 0; i < 6; i++)
        {
            Throw(i);
            Do("wait 0.1");
        }
        Assert.NotNull(WaitFor("Stars(Clone)", 2));
        Assert.Equal("PlayOneShot stars", Game.GetComponent<AudioSource>().played);
        Assert.All(Game.BootleHits, Assert.True);
        Do("wait 1.1");
        Assert.All(Game.BootleHits, Assert.False);
        Assert.All(Game.BottlePlane, b => Assert.False(b.GetComponent<BottleColider>().isBroken));
    }

    [Fact]
    public void InABonusRoundABrokenBottleComesBackHalfASecondLater()
    {
        // Level 4 is a bonus round, where a broken bottle is whole again about half a second after
        // the hit.
        Continue(4, 100);
        Throw(4);
        Do("wait 1.2");
        Assert.True(Game.BootleHits[4]);
        Do("wait 0.5");
        Assert.False(Game.BootleHits[4]);
        Assert.Contains(Game.BottlePlane[4].GetComponent<Renderer>().material.mainTexture, Game.Bottels);
    }
}
