/*
 * Tests the two hazards of later levels. The shield turns a ball back and leaves once five bottles
 * are down. The bomb disappears after its life, or, when a ball hits it, explodes and moves the
 * game to the BombHit scene about a second later.
 */
using UnityEngine;
using UnityStub;
using Xunit;

public class HazardTests : SceneTest
{
    [Fact]
    public void TheShieldReflectsABallAndGoesOnceFiveBottlesAreDown()
    {
        Continue(2, 60);
        GameObject shield = WaitFor("Shield(Clone)", 40);
        Throw(shield.transform.position);
        Do("wait 1.2");
        GameObject ball = Named("Player(Clone)")[0];
        // Thrown balls move with positive z, so a negative z means the shield sent this one back.
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z < 0);
        Assert.Equal("PlayOneShot reflect", shield.GetComponent<AudioSource>().played);

        // The bottle under the shield shares its x; the loop skips it, so it must still stand when
        // the shield goes.
        int under = System.Array.FindIndex(Game.BottlePlane, b => b.transform.position.x == shield.transform.position.x);
        for (int i = 0, thrown = 0; thrown < 5; i++)
            if (i != under)
            {
                Throw(i);
                Do("wait 0.1");
                thrown++;
            }
        Do("wait 1.1");
        Assert.False(shield);
        Assert.False(Game.BootleHits[under]);
    }

    [Fact]
    public void ABombGoesAfterItsLifeAndABallHittingOneEndsTheRoundInBombHit()
    {
        Continue(3, 200);
        GameObject bomb = WaitFor("Bomb(Clone)", 60);
        Do("wait 7");
        Assert.False(bomb);

        bomb = WaitFor("Bomb(Clone)", 30);
        Throw(bomb.transform.position);
        Do("wait 1.2");
        Assert.Equal("PlayOneShot explosion", bomb.GetComponent<AudioSource>().played);
        Assert.NotEmpty(Named("BombAnimation(Clone)"));
        Assert.Equal("Main", Engine.SceneName);
        Do("wait 1");
        Assert.Equal("BombHit", Engine.SceneName);
    }
}
