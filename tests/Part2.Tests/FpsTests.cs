/*
 * Drives the GamePlayDesert scene through the shared SceneTest harness. Most tests seed
 * PlayerPrefs, restart into that scene with Desert, then use scripted commands or single engine
 * steps and assert on component state. The tests cover the carried guns, tap-to-walk movement, the
 * input flags, the touch look angles, the season setup, the bullet camera's time scaling,
 * screenshots, the free camera and the fade. Controls and Find look objects up at the moment of
 * the call, so any lookup has to come after Desert to see the scene it started.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStub;
using Xunit;

public class FpsTests : SceneTest
{
    /// <summary>
    /// The lookup runs on every access rather than being cached, so after a Restart it returns the
    /// object of the newly loaded scene.
    /// </summary>
    static InputControl Controls { get { return Find<InputControl>(); } }

    void Desert(string season = "")
    {
        // The season is written before Restart, which saves PlayerPrefs, so the scene that starts
        // next can read it.
        PlayerPrefs.SetString("GPSeason", season);
        Restart("GamePlayDesert");
        // One step runs the scene's start-up code before any test queries its objects.
        Engine.Step();
    }

    [Fact]
    public void OnlyOwnedGunsAreCarriedTheStoredOneIsCurrentAndNextWrapsAround()
    {
        // M24 is owned and stored as the current rifle, while Barrett is left unbought.
        PlayerPrefs.SetString("M24_status", "equiped");
        PlayerPrefs.SetString("Barrett_status", "unpurchased");
        PlayerPrefs.SetString("Rifle_CurrentGunName", "M24");
        Desert();
        // The carried list holds the pistol and M24 in that order, and the unbought Barrett is
        // left out.
        Assert.Equal(new[] { "M1911", "M24" }, Controls.Sniper.Select(g => g.name));
        Assert.Equal(("M24", 1), (Controls.GetGunName(), Controls.activeGunIndex));
        // With two guns carried and M24 at index 1, the next gun wraps round to index 0 and then
        // comes back to M24.
        Assert.Equal("M1911", Controls.GetNextGunNumber());
        Assert.Equal("M24", Controls.GetNextGunNumber());
    }

    [Fact]
    public void ATappedPointIsWalkedToByTheAgentAndArrivalPulsesProne()
    {
        Desert();
        // SetPlayerDest is called with the Point object, and half a second later the walk should
        // be under way, with sprint on and a footstep clip started.
        Do("call InputControl.SetPlayerDest Point", "wait 0.5");
        Assert.True(Controls.changePoint && Controls.moveYButton > 0);
        Assert.True(Find<FPSRigidBodyWalker>().sprintActive);
        Assert.StartsWith("PlayOneShot steps", Controls.GetComponent<AudioSource>().played);
        // A second tap while the agent is walking must not start the footstep clip again, so the
        // play count stays at one.
        Do("call InputControl.SetPlayerDest Point");
        Assert.Equal(1, Controls.GetComponent<AudioSource>().plays);
        // The loop stops after 300 steps, so a walk that never arrives fails the asserts below
        // instead of hanging.
        for (int i = 0; i < 300 && Controls.changePoint; i++) Engine.Step();
        Assert.True(Controls.proneHold);
        Assert.InRange(Vector3.Distance(Controls.transform.position, Named("Point").transform.position), 0, 1);
        // Prone is only a pulse: a tenth of a second after arrival it is released again.
        Do("wait 0.1");
        Assert.False(Controls.proneHold);
    }

    [Fact]
    public void ZoomCrouchWeaponSlotsAndFireSetTheirFlags()
    {
        Desert();
        Controls.Zooming();
        // Reloading is switched on between the two Zooming calls, and zoomHold must still be set
        // after the second one.
        Find<Ironsights>().reloading = true;
        Controls.Zooming();
        Assert.True(Controls.zoomHold);
        Controls.CrouchAction();
        Assert.True(Controls.crouchHold);
        Controls.Prone();
        Assert.True(Controls.proneHold);
        Do("wait 0.1");
        Assert.False(Controls.proneHold);
        Controls.ChangeWeapon(3);
        Assert.True(Controls.selectWeap3Press);
        // Selecting slot 12 after slot 3 leaves the slot 3 press flag cleared.
        Controls.ChangeWeapon(12);
        Assert.False(Controls.selectWeap3Press);
        // While Fire is held, firePress is set only on the first step, but fireHold lasts until
        // the button is released.
        Engine.Hold("Fire", true);
        Engine.Step();
        Assert.True(Controls.fireHold && Controls.firePress);
        Engine.Step();
        Assert.True(Controls.fireHold && !Controls.firePress);
        Engine.Hold("Fire", false);
        Engine.Step();
        Assert.False(Controls.fireHold);
    }

    [Fact]
    public void TouchLookTurnsTheViewWithinItsClamps()
    {
        // A sensitivity of 100 makes the swipes large enough to reach the look limits.
        PlayerPrefs.SetFloat("sens", 100);
        Desert();
        Do("swipe 300 300 340 600");
        MouseLooking look = Find<MouseLooking>();
        // rotationX and rotationY are private instance fields, so they are read by reflection.
        float Angle(string name) { return (float)typeof(MouseLooking).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(look); }
        // The upward swipe ends with rotationY at exactly 60.
        Assert.Equal(60, Angle("rotationY"));
        Assert.NotEqual(Quaternion.identity, look.transform.localRotation);
        Do("swipe 100 300 1000 300");
        Assert.Equal(0, Angle("rotationX"));
    }

    [Theory]
    [InlineData("Spring", "spring ground", "spring sky", 1f, false)]
    [InlineData("Snow", "snow ground", "snow sky", 0.6f, true)]
    [InlineData("Autumn", "autumn ground", "autumn dusk sky", 5.16f, false)]
    public void TheSeasonFollowsGPSeason(string season, string ground, string sky, float light, bool snowing)
    {
        // Each season row fixes the ground texture, the skybox, the light intensity and whether
        // snow is playing.
        Desert(season);
        SceneManager1 s = Find<SceneManager1>();
        Assert.Equal((ground, sky, light, snowing), (s.ground.mainTexture.name, RenderSettings.skybox.name, s.directionalLightObj.intensity, s.SnowEffect.isPlaying));
    }

    [Fact]
    public void KeysOneAndTwoStepThroughTheSeasonVariantsFromTheFirst()
    {
        Desert("Snow");
        // Starting from Snow, one press of Alpha2 gives the spring dusk sky and two more give the
        // snow dusk sky, and after four presses of Alpha1 the spring sky is shown.
        Do("key Alpha2");
        Assert.Equal("spring dusk sky", RenderSettings.skybox.name);
        Do("key Alpha2", "key Alpha2");
        Assert.Equal("snow dusk sky", RenderSettings.skybox.name);
        Do("key Alpha1", "key Alpha1", "key Alpha1", "key Alpha1");
        Assert.Equal("spring sky", RenderSettings.skybox.name);
    }

    [Fact]
    public void TheBulletCamSlowsTimeOnABodyAndRestoresItAfterTheImpact()
    {
        Desert();
        // Activating the Bullet object starts the bullet cam, and 0.05 s later time runs at 5%.
        Do("call Bullet/GameObject.SetActive True", "wait 0.05");
        Assert.Equal(0.05f, Time.timeScale);
        GameObject explosion = Engine.Objects().Single(g => g.name == "Explosion"), cam = Named("BulletCam");
        // Past 5% of the way time speeds up under motion blur; inside the last 25% it slows again.
        float fastest = 0, beforeImpact = 0;
        bool blurred = false;
        // The loop records the highest time scale, whether motion blur was ever on, and the scale
        // in the step before the explosion appears, stopping after 3600 steps.
        for (int i = 0; i < 3600 && !explosion.activeSelf; i++)
        {
            beforeImpact = Time.timeScale;
            Engine.Step();
            fastest = System.Math.Max(fastest, Time.timeScale);
            blurred |= cam.GetComponent<MotionBlur>().enabled;
        }
        Assert.True(explosion.activeSelf);
        Assert.True(fastest >= 1 && blurred && beforeImpact < 0.1f);
        // At impact the camera is detached from its parent, the bullet mesh is hidden and the
        // trail is gone.
        Assert.Null(cam.transform.parent);
        Assert.False(Named("BulletMesh").GetComponent<Renderer>().enabled);
        Assert.Null(Named("Trail"));
        for (int i = 0; i < 6000 && Named("Bullet"); i++) Engine.Step();
        Assert.Null(Named("Bullet"));
        // The assert uses Unity's bool conversion, which is false for a destroyed object.
        Assert.False(cam);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ScreenshotsCameraKeysTheHighScoreTableAndTheFade()
    {
        // The screenshot is written to the working directory, so the test moves into a temporary
        // folder and restores the old directory in finally.
        string folder = Directory.CreateTempSubdirectory().FullName, before = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            // An existing screenshot1.png makes the capture from the Return key take the name
            // screenshot2.png.
            File.WriteAllText("screenshot1.png", "");
            PlayerPrefs.SetInt("HighScore1score", 900);
            PlayerPrefs.SetString("HighScore1name", "Ann");
            Desert();
            Do("key Return");
            Assert.True(new FileInfo("screenshot2.png").Length > 0);
        }
        finally { Directory.SetCurrentDirectory(before); }

        Assert.Contains("Name: Ann           Score: 900", Engine.Log);
        Transform free = Named("FreeCamera").transform;
        Do("key RightArrow", "key UpArrow", "click 10 10");
        // The positions are compared as strings, so both go through Vector3's rounded formatting
        // and small float noise does not break the check.
        Assert.Equal(new Vector3(-0.05f, 10.05f, -9.95f).ToString(), free.position.ToString());

        Image fade = Named("Fade").GetComponent<Image>();
        Assert.False(fade.enabled);
        // FadeScreen turns the image on at full alpha, and LoadScene 0 then goes to the Main
        // scene.
        Do("call ScreenFade.FadeScreen");
        Assert.Equal((true, 1f), (fade.enabled, fade.color.a));
        Do("call ScreenFade.LoadScene 0", "wait 0.05");
        Assert.Equal("Main", Engine.SceneName);
    }
}
