/*
 * Tests the Main scene's gun store, mission series panels, play launch, player levels and the
 * GameConstants kill counters. In the store tests a gun is selected on a content's GunStore and
 * buy is called twice: the first call buys the gun and unlocks its category, and the second equips
 * it and stores it as the current gun, while the Buy sprite shows the state. Series tests restart
 * with a stored level and read the drawn panel texts and sprites. Playing needs energy, stores the
 * series rewards, then loads the mission through Loading over two engine steps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;

public class StoreAndMissionTests : SceneTest
{
    /// <summary>
    /// Returns the sprite name of the Image on the object found at the given path.
    /// </summary>
    static string Sprite(string path) { return Named(path).GetComponent<Image>().sprite.name; }

    [Fact]
    public void AGunIsBoughtWithCashUnlockingItsCategoryThenShownEquipped()
    {
        PlayerPrefs.SetString("M24_status", "unpurchased");
        PlayerPrefs.SetString("Rifle_CurrentGunName", "M4");
        // Buying takes 1000 of the 1500 default cash and unlocks Rifle_Gun. The current rifle
        // stays M4 until the gun is equipped.
        Do("call RifleContent/GunStore.OnClickGun M24", "call RifleContent/GunStore.buyGun");
        Assert.Equal(new[] { "purchased", "Unlocked", "M4" }, new[] { PlayerPrefs.GetString("M24_status"), PlayerPrefs.GetString("Rifle_Gun"), PlayerPrefs.GetString("Rifle_CurrentGunName") });
        Assert.Equal(500, PlayerPrefs.GetInt("total_cash"));
        Assert.Equal("equip", Sprite("RifleContent/Buy"));

        // The second buyGun equips M24 without charging again.
        Do("call RifleContent/GunStore.buyGun");
        Assert.Equal(new[] { "equiped", "M24" }, new[] { PlayerPrefs.GetString("M24_status"), PlayerPrefs.GetString("Rifle_CurrentGunName") });
        Assert.Equal("equipped", Sprite("RifleContent/Buy"));
        Assert.Equal(500, PlayerPrefs.GetInt("total_cash"));
    }

    [Fact]
    public void AGunCostingMoreGoldThanHeldIsRefused()
    {
        PlayerPrefs.SetString("Barrett_status", "unpurchased");
        PlayerPrefs.SetInt("total_gold", 20);
        // 20 gold does not cover Barrett, so its status, the buy sprite and the gold balance are
        // all unchanged.
        Do("call SniperContent/GunStore.OnClickGun Barrett", "call SniperContent/GunStore.buyGun");
        Assert.Equal("unpurchased", PlayerPrefs.GetString("Barrett_status"));
        Assert.Equal("buy", Sprite("SniperContent/Buy"));
        Assert.Equal(20, PlayerPrefs.GetInt("total_gold"));
    }

    [Fact]
    public void TheTypeAndBuyButtonsMarkTheStoredCurrentGun()
    {
        PlayerPrefs.SetString("Sniper_CurrentGunName", "Barrett");
        PlayerPrefs.SetString("Barrett_status", "unpurchased");
        // OnClickBuy follows the same two steps as buyGun: the first click buys, the second
        // equips.
        Do("call SniperContent/GunStore.OnClickGunType Sniper", "call SniperContent/GunStore.OnClickGun Barrett", "call SniperContent/GunStore.OnClickBuy");
        Assert.Equal(new[] { "purchased", "Unlocked" }, new[] { PlayerPrefs.GetString("Barrett_status"), PlayerPrefs.GetString("Sniper_Gun") });
        Do("call SniperContent/GunStore.OnClickBuy");
        Assert.Equal(new[] { "equiped", "Barrett" }, new[] { PlayerPrefs.GetString("Barrett_status"), PlayerPrefs.GetString("Sniper_CurrentGunName") });
        Assert.Equal("equipped", Sprite("SniperContent/Buy"));
    }

    [Fact]
    public void BothSeriesAreReadFromTheirXmlAndTheCurrentLevelIsDrawn()
    {
        // Level 3 of the three sniper entries draws the last entry's title, objective, rewards and
        // required gun.
        PlayerPrefs.SetInt("CurrentRifleLevel", 3);
        Restart();
        Assert.Equal(new[] { "Sniper Series", "3/3", "Take down the chief from the ridge", "450", "12", "Required Barrett" },
            new[] { "Title", "Level", "Objective", "CashReward", "GoldReward", "Gun" }.Select(t => TextOf("SniperSeries/" + t)));
        Assert.Equal(new[] { "sunny", "Barrett", "equipped" }, new[] { Sprite("SniperSeries/Weather"), Sprite("SniperSeries/GunImage"), Sprite("SniperSeries/Equip") });

        // With current_shotgun set to none, the assault Equip button stays clickable and the Play
        // button is disabled.
        PlayerPrefs.SetString("current_shotgun", "none");
        Do("call PlayModes.DrawingUI_shotgun");
        Assert.Equal(new[] { "Assault Series", "1/3", "Clear the camp" }, new[] { TextOf("AssaultSeries/Title"), TextOf("AssaultSeries/Level"), TextOf("AssaultSeries/Objective") });
        Assert.Equal("cloudy", Sprite("AssaultSeries/Weather"));
        Assert.True(Named("AssaultSeries/Equip").GetComponent<Button>().interactable);
        Assert.False(Named("MissionSelection/Play").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PlayGameNeedsEnergyThenStoresTheRewardsAndLoadsTheMissionThroughLoading()
    {
        // With 0 energy, PlayGame stays on Main and stores no rewards.
        PlayerPrefs.SetInt("curr_energy", 0);
        Do("call PlayModes.DrawingUI_shotgun", "call PlayModes.PlayGame", "wait 0.1");
        Assert.Equal("Main", Engine.SceneName);
        Assert.False(PlayerPrefs.HasKey("CashReward"));

        PlayerPrefs.SetInt("curr_energy", 1);
        // With 1 energy, the shotgun rewards 250, 6 and 70 are stored. Loading sits under
        // MenuCanvas: the first step fills the bar to 0.9 while still on Main, and the second step
        // loads GamePlayDesert.
        Do("call PlayModes.PlayGame");
        Assert.Equal(new[] { 250, 6, 70 }, new[] { "CashReward", "GoldReward", "XpReward" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("shotgun", PlayerPrefs.GetString("CurrentSeries"));
        Assert.Equal("MenuCanvas", Find<Loading>().transform.parent.name);
        Engine.Step();
        Assert.Equal(("Main", 0.9f), (Engine.SceneName, Find<Loading>().bar.fillAmount));
        Engine.Step();
        Assert.Equal("GamePlayDesert", Engine.SceneName);
    }

    [Fact]
    public void ALevelPastTheSeriesDrawsNothingAndLogsTheError()
    {
        // Level 4 is past the three entries, so PlayModes.Start logs an IndexOutOfRangeException
        // and the level text stays empty.
        PlayerPrefs.SetInt("CurrentRifleLevel", 4);
        Restart();
        Assert.Equal("", TextOf("SniperSeries/Level"));
        Assert.Contains(Engine.Log, l => l.Contains("IndexOutOfRangeException") && l.Contains("PlayModes.Start"));
    }

    [Fact]
    public void PlayerLevelsReadsTheEntryOfTheStoredLevel()
    {
        // Stored level 3 makes PlayerLevels read that entry, which has an xp target of 450.
        PlayerPrefs.SetInt("curr_lvl", 3);
        Restart();
        PlayerLevels levels = Find<PlayerLevels>();
        Assert.Equal(new[] { 450, 3 }, new[] { levels.xpNeeded, levels.levelNo });
    }

    [Fact]
    public void KillCountersAddUpAndTheDailyResetClearsOnlyTheDailyOnes()
    {
        // setDailySoldiers adds up, 2 + 3 = 5, and the calls with no number add one each.
        Do("call GameConstants.setDailySoldiers 2", "call GameConstants.setDailySoldiers 3", "call GameConstants.setDailyEnemy 1",
            "call GameConstants.setGameSoldiers", "call GameConstants.setGameContracts", "call GameConstants.setDailyMission Done");
        Assert.Equal(new[] { 5, 1, 1, 1 }, new[] { GameConstants.getDailySoldiers(), GameConstants.getDailyEnemy(), GameConstants.getGameSoldiers(), GameConstants.getGameContracts() });
        // The daily reset clears the daily soldier and enemy counts and sets DailyTaskAll to
        // NotDone. The game soldier count and the daily mission flag are kept.
        GameConstants.resetDailyPrefs();
        Assert.Equal(new[] { 0, 0, 1 }, new[] { GameConstants.getDailySoldiers(), GameConstants.getDailyEnemy(), GameConstants.getGameSoldiers() });
        Assert.Equal(new[] { "NotDone", "Done" }, new[] { PlayerPrefs.GetString("DailyTaskAll"), GameConstants.getDailyMission() });
    }
}
