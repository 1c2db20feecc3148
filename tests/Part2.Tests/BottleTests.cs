/*
 * Plays the second game through its menu and Gameplay scenes, with button handlers invoked by
 * name, Fire key presses and ad results set ahead of each call. Afterwards it reads the
 * PrefsManager keys, the LevelsController counters and the labels and objects on show. The menu
 * tests cover first-run seeding, the quit dialog, buying guns and the level buttons. The gameplay
 * tests follow a level from its start dialog through star loss, waves, friendly hits, running out
 * of bullets, pausing and the ad hooks.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class BottleTests : SceneTest
{
    static LevelsController Levels { get { return LevelsController.instence; } }
    static bool Active(string path) { return Named(path) != null; }

    /// <summary>Opens level index from the menu's level buttons and starts it from its start dialog.</summary>
    void Play(int index, bool start = true)
    {
        // The level is unlocked first so that its button accepts the click. Buttons are numbered
        // from 1 and levels from 0, and passing false for start leaves the level waiting at its
        // start dialog.
        PrefsManager.setCurrentLevelStatus(index, PrefsManager.unLocked);
        Do("call MainUIController.OnClickPlay", "call MainUIController.OnClickGunSelectionPlay", "call LevelButton" + (index + 1) + "/LevelSelection.loadLevel", "wait 0.05");
        if (start) Do("call GamePlayUIController.OnCLickLevelStart");
    }

    static void Fire(int shots)
    {
        // Each key press fires one shot.
        for (int i = 0; i < shots; i++) Do("key Fire");
    }

    [Fact]
    public void TheFirstRunSeedsTheGameAndTheMenusLeadToTheLevelsAndBack()
    {
        Assert.Equal(new[] { "No", "Unlocked", "Unlocked" }, new[] { PrefsManager.getFirstTimePlay(), PrefsManager.getGunStatus(1), PrefsManager.getCurrentLevelStatus(0) });
        Assert.Equal((10000, 1), (PrefsManager.getTotalCash(), PrefsManager.getSelectedGun()));
        Do("call MainUIController.OnClickPlay");
        Assert.Equal("SetTrigger out", Named("BottleMainMenu").GetComponent<Animator>().played);
        Assert.True(Active("GunSelection/Gun1/PlayButton"));
        Do("call MainUIController.OnClickGunSelectionPlay", "call MainUIController.OnClickBack");
        Assert.Equal("SetTrigger out", Named("LevelSelection").GetComponent<Animator>().played);
        Do("call MainUIController.OnClickGunSelectionBack");
        Assert.Equal("SetTrigger out", Named("GunSelection").GetComponent<Animator>().played);

        // The cash setter adds its argument, so -500 turns 10000 into 9500, and the restart does
        // not seed 10000 again.
        PrefsManager.setTotalCash(-500);
        Restart();
        Assert.Equal(9500, PrefsManager.getTotalCash());
    }

    [Fact]
    public void ExitAsksFirstAndRateMoreGamesAndPrivacyOpenTheirPages()
    {
        // The quit dialog disables the main canvas until No closes it again.
        Do("call MainUIController.OnClickExit");
        Assert.True(Active("QuitDialog"));
        Assert.False(Find<MainUIController>().mainCanvas.interactable);
        Do("call MainUIController.OnClickNo");
        Assert.False(Active("QuitDialog") || !Find<MainUIController>().mainCanvas.interactable);
        Do("call MainUIController.OnClickRateUs", "call WeaponSelection.OnClickPrivacyPolicy", "call MainUIController.OnClickMoreGames",
            "call WeaponSelection.OnClickMoreGames", "call MainUIController.OnClickPrivacyPolicy");
        // The stubbed OpenURL only writes to the log, so the opened pages are read from
        // Engine.Log.
        Assert.Contains("OpenURL https://store.example/bottle-shooting", Engine.Log);
        Assert.Contains("OpenURL https://privacy.example/privacy-policy", Engine.Log);
        Assert.True(Active("MoreGamesPopup") && Active("MoreGamesList") && Active("PrivacyPolicyPopup"));
        Do("call MainUIController.OnClickYes");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void GunsStepAroundAndAreBoughtWithEnoughCashOrRefused()
    {
        Do("call MainUIController.OnClickPlay", "call WeaponSelection.nextGun");
        // Stepping on from gun 1 selects gun 2, and buying it takes 2000 of the 10000.
        Assert.Equal(2, PrefsManager.getSelectedGun());
        Assert.True(Active("Gun2/BuyButton") && !Active("Gun1"));
        Do("call WeaponSelection.OnClickBuy", "call WeaponSelection.OnClickYes");
        Assert.Equal((8000, "Unlocked"), (PrefsManager.getTotalCash(), PrefsManager.getGunStatus(2)));
        Assert.True(Active("Gun2/PlayButton") && !Active("BuyPopup"));

        Do("call WeaponSelection.previousGun", "call WeaponSelection.previousGun");
        // Two steps back from gun 2 wrap past gun 1 to gun 5, and one step forward from gun 5
        // comes back to gun 1.
        Assert.Equal(5, PrefsManager.getSelectedGun());
        Do("call WeaponSelection.OnClickBuy");
        // With 8000 left, gun 5 cannot be bought, so the refusal shows instead of the buy popup
        // and no cash is taken.
        Assert.True(Active("NotEnoughCash") && !Active("BuyPopup"));
        Do("call WeaponSelection.OnClickNotEnoughCashOK", "call WeaponSelection.nextGun");
        Assert.Equal(1, PrefsManager.getSelectedGun());
        Assert.True(Find<WeaponSelection>().mainCanvas.interactable);
        Assert.Equal(8000, PrefsManager.getTotalCash());
    }

    [Theory]
    [InlineData("WeaponSelection.OnClickFreeCash", true, ShowResult.Finished, 100)]
    [InlineData("WeaponSelection.OnClickFreeCash", true, ShowResult.Skipped, 0)]
    [InlineData("MainUIController.ShowRewardedAd", true, ShowResult.Failed, 0)]
    [InlineData("MainUIController.ShowRewardedAd", false, ShowResult.Finished, 0)]
    public void OnlyAFinishedRewardedAdGivesFreeCash(string call, bool ready, ShowResult result, int gain)
    {
        Advertisement.ready = ready;
        Advertisement.result = result;
        Do("call " + call);
        // Only a ready ad that finishes adds the 100; a skipped or failed ad, or one that is not
        // ready, leaves 10000.
        Assert.Equal(10000 + gain, PrefsManager.getTotalCash());
    }

    [Fact]
    public void LevelButtonsShowTheLockTheStarsAndTheBestTime()
    {
        PrefsManager.setLevelCompleteStatus(0, PrefsManager.completed);
        PrefsManager.setLevelsStars(0, 2);
        PrefsManager.setLevelBestTime(0, 42);
        PrefsManager.setCurrentLevelStatus(1, PrefsManager.unLocked);
        Do("call MainUIController.OnClickPlay", "call MainUIController.OnClickGunSelectionPlay");
        // A completed level shows its best time in seconds, and an unlocked level with no time
        // shows dashes.
        Assert.Equal(("42 sec", "--:--"), (TextOf("LevelButton1/Time"), TextOf("LevelButton2/Time")));
        Assert.True(Active("LevelButton1/Stars/Star2") && !Active("LevelButton1/Stars/Star3") && !Active("LevelButton1/Lock"));
        // Level index 2 was never unlocked, so its button is locked and not interactable.
        Assert.True(Active("LevelButton3/Lock"));
        Assert.False(Named("LevelButton3").GetComponent<Button>().interactable);
        Do("call LevelButton2/LevelSelection.loadLevel", "wait 0.05");
        // The second button loads level index 1.
        Assert.Equal(("Gameplay", 1), (Engine.SceneName, PrefsManager.getCurrentLevel()));
    }

    [Fact]
    public void ALevelSetsUpItsEnvironmentFirstWaveAndPlayerAndWaitsForItsStart()
    {
        Play(1, false);
        // Level index 1 uses the Forest environment and shows only its first wave before the
        // start.
        Assert.True(Active("Forest") && !Active("Desert") && Active("Level2(Clone)/Wave1") && !Active("Level2(Clone)/Wave2"));
        Assert.Equal(new Vector3(0, 1, 0), Levels.ourPlayer.transform.position);
        Assert.Equal(new[] { "3", "4", "45 sec" }, new[] { TextOf("TotalBottles"), TextOf("TotalBullets"), TextOf("TotalTime") });
        // A shot fired before the start dialog is closed spends neither a bullet nor time.
        Fire(1);
        Assert.Equal((4, 45), (Levels.levelsBullet, Levels.levelsTime));
        Do("call GamePlayUIController.OnCLickLevelStart", "wait 1");
        // One second after the start, the clock reads 44 of its 45 seconds.
        Assert.Equal(("44", "2"), (TextOf("BottleHUD/Time"), TextOf("Bottles")));
    }

    [Fact]
    public void TheCountdownTakesStarsAtItsThresholdsAndRunningOutOfTimeFails()
    {
        Play(0);
        // Each 20.6 s wait passes one more star threshold of level 0's clock, and the third wait
        // runs the clock out and ends the game.
        Do("wait 20.6");
        Assert.Equal(2, Levels.levelsStar);
        Assert.False(Active("HudStar3"));
        Do("wait 20.6");
        Assert.Equal(1, Levels.levelsStar);
        Do("wait 20.6");
        Assert.True(LevelsController.isGameOver && Active("GameOverDialog"));
    }

    [Fact]
    public void EnemiesClearedWaveByWaveCompleteTheLevelWithItsRewardAndUnlockTheNext()
    {
        Play(1);
        Fire(1);
        // After the first shot, wave 1's bottle is gone and the level is still on wave 0. The
        // second shot moves it to wave 1 and shows Wave2, and the third shot completes the level.
        Assert.Equal((1, 0), (Levels.wavesEnemy, Levels.levelsWave));
        Assert.False(Active("Level2(Clone)/Wave1/Bottle1"));
        Fire(1);
        Assert.Equal((1, 1), (Levels.wavesEnemy, Levels.levelsWave));
        Assert.True(Active("Level2(Clone)/Wave2"));
        Fire(1);
        Assert.True(LevelsController.isLevelComplete);
        // Finishing with three stars and 44 of 45 seconds left pays 240. It also stores the stars
        // and 44 as the best time, unlocks the next level and makes it current.
        Assert.Equal((10240, 3, 44), (PrefsManager.getTotalCash(), PrefsManager.getLevelsStars(1), PrefsManager.getLevelBestTime(1)));
        Assert.Equal((PrefsManager.completed, PrefsManager.unLocked, 2), (PrefsManager.getLevelCompleteStatus(1), PrefsManager.getCurrentLevelStatus(2), PrefsManager.getCurrentLevel()));
        Assert.Equal(new[] { "240", "3", "1 sec" }, new[] { TextOf("Reward"), TextOf("UsedBullets"), TextOf("UsedTime") });
        Do("wait 1.6");
        Assert.True(Active("RatePopup"));
    }

    [Fact]
    public void AWorseTimeKeepsTheBestOne()
    {
        PrefsManager.setLevelBestTime(1, 50);
        Play(1);
        Fire(3);
        Assert.True(LevelsController.isLevelComplete);
        // The best time is the time left, so the stored 50 beats this run's 44 and stays.
        Assert.Equal(50, PrefsManager.getLevelBestTime(1));
    }

    [Fact]
    public void AFriendlyCostsAStarAndLosingTheLastFails()
    {
        Play(0);
        Fire(2);
        // The two shots at level 0 bring down a friendly, which drops the stars from three to two.
        Assert.Equal((2, 0), (Levels.levelsStar, Levels.wavesFriendly));
        Assert.True(Active("FriendDown(Clone)"));
        Restart("Gameplay");
        Do("call GamePlayUIController.OnCLickLevelStart");
        // With one star left, the next friendly down ends the game.
        Levels.levelsStar = 1;
        Fire(2);
        Assert.True(LevelsController.isGameOver && Active("GameOverDialog"));
    }

    [Fact]
    public void RunningOutOfBulletsFailsAndAFinishedVideoContinuesWithTimeAndBulletsRefilled()
    {
        Play(0);
        Do("wait 5");
        Fire(4);
        // Four shots use up level 0's bullets without finishing it, which fails the level.
        Assert.True(LevelsController.isGameOver && Active("GameOverDialog"));
        Advertisement.result = ShowResult.Skipped;
        Do("call GamePlayUIController.OnCLickWatchVideo");
        Assert.True(LevelsController.isGameOver);
        Advertisement.result = ShowResult.Finished;
        Do("call GamePlayUIController.OnCLickWatchVideo");
        // Only a finished video continues the level, refilling it to 4 bullets and 59 seconds.
        Assert.Equal((4, 59, false), (Levels.levelsBullet, Levels.levelsTime, Active("GameOverDialog")));
        Fire(1);
        Assert.True(LevelsController.isLevelComplete);
        // Used bullets count both tries, 4 plus 1.
        Assert.Equal(("5", "7 sec"), (TextOf("UsedBullets"), TextOf("UsedTime")));
    }

    [Fact]
    public void PauseStopsTimeAfterASecondAndTheDialogsLeadOn()
    {
        Play(0);
        // A resume within the second keeps time running.
        Do("call GamePlayUIController.OnCLickPause", "wait 0.5", "call GamePlayUIController.OnCLickUnPause", "wait 0.6");
        Assert.Equal(1, Time.timeScale);
        int before = Engine.Log.Count;
        Do("call GamePlayUIController.OnCLickPause", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.6");
        int left = Levels.levelsTime;
        Do("wait 3");
        // After more than a second of pause, timeScale is 0 and the clock stands still; a video ad
        // was shown along the way.
        Assert.Equal((0f, left), (Time.timeScale, Levels.levelsTime));
        Assert.Contains("Advertisement.Show video: Finished", Engine.Log.Skip(before));
        Do("call GamePlayUIController.OnCLickUnPause", "wait 1.1");
        // After unpausing, the clock loses one second over the next 1.1 s.
        Assert.Equal(left - 1, Levels.levelsTime);

        Do("call GamePlayUIController.OnCLickReplay", "wait 0.05");
        // Replay reloads the level with a full 60 seconds.
        Assert.Equal((60, "Gameplay"), (Levels.levelsTime, Engine.SceneName));
        Do("call GamePlayUIController.OnCLickNextLevel", "wait 0.05");
        Assert.Equal("Gameplay", Engine.SceneName);
        Do("call GamePlayUIController.OnCLickHome", "wait 0.05");
        Assert.Equal("Main", Engine.SceneName);
    }

    [Fact]
    public void TheAnimatorHelpersTheAdHooksAndTheBounceCounter()
    {
        Do("wait 0.6");
        Assert.Equal("BounceBall", Find<UnityDataConnector>().records.Single().Key);
        int before = Engine.Log.Count;
        Do("call AdsTest.admobInterStitial", "call AdsTest.unityVideoSkipable", "call AdsTest.unityVideoRewarded", "call AdsTest.chartboostInterstitial", "call AdsTest.inAppCall", "call AdsTest.firbaseEventCall");
        // Three of the six hooks show a video that finishes, and none of the hooks adds cash.
        Assert.Equal(3, Engine.Log.Skip(before).Count(l => l == "Advertisement.Show video: Finished"));
        Assert.Contains("Advertisement.Show rewardedVideo: Finished", Engine.Log);
        Assert.Contains("PurchaseCall cp1: not paid", Engine.Log);
        Assert.Equal(10000, PrefsManager.getTotalCash());
        Assert.Equal("FogTestAds", FirebaseAnalytics.events.Last());

        Play(0);
        Animator enemy = Named("Wave1/Bottle1").GetComponent<Animator>();
        Do("wait 1.1");
        // The enemy's Up animation plays twice in the first 1.1 s. Once the enemy is hit it plays
        // no more, and its animator is disabled.
        Assert.Equal(("Play Up", 2), (enemy.played, enemy.plays));
        Fire(2);
        Do("wait 1");
        Assert.Equal(2, enemy.plays);
        Assert.False(enemy.enabled);
        Do("call AtAnimCall.disableObject");
        // disableObject hides the friendly-down effect.
        Assert.False(Active("FriendDown(Clone)"));
    }
}
