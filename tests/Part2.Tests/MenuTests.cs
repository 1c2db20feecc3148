/*
 * Tests the Main scene's menus and the GameController economy, each test starting at Main with its
 * own PlayerPrefs folder. They cover the first-run defaults, values that survive a Restart,
 * cross-fading menus and back navigation, the animated cash and gold counts, purchases, xp
 * level-ups, energy, and the level and score texts. Pref returns -1 for a missing key, so a value
 * that was never seeded fails the equality asserts instead of reading as zero.
 */
using System.Linq;
using UnityEngine;
using UnityStub;
using Xunit;

public class MenuTests : SceneTest
{
    static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

    [Fact]
    public void StartSeedsTheDefaultsAndShowsTheXpTargetFromPlayerLevels()
    {
        // Start has stored the defaults, and for level 1 the xp target of 100 shown as 0/100 comes
        // from PlayerLevels.
        Do("wait 0.2");
        Assert.Equal(new[] { 1500, 100, 10, 0, 1 }, new[] { Pref("total_cash"), Pref("total_gold"), Pref("curr_energy"), Pref("curr_xp"), Pref("curr_lvl") });
        Assert.Equal("0/100", TextOf("Xp"));
        Assert.Equal("1500", TextOf("Cash"));
        Assert.Equal(1, Alpha("MainMenu"));
    }

    [Fact]
    public void ARestartKeepsTheSavedValuesAndAFinishedMissionOpensItsPanel()
    {
        // 500 is spent from the 1500 default and the mission is marked lost. After the Restart,
        // the new run shows 1000 and opens MissionSelection with the failure message.
        Do("call GameController.buyFromCash 500");
        PlayerPrefs.SetString("GameStatus", "GameOver");
        Restart();
        Do("wait 0.2");
        Assert.Equal("1000", TextOf("Cash"));
        Assert.Equal(1, Alpha("MissionSelection"));
        Assert.Equal("Mission failed", Named("GameUp Menu").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AMenuFadesInWhileTheOpenOneFadesOutAndBackLeadsHome()
    {
        // 0.05 s into the switch GunStore is part way faded in, and 0.1 s later GunStore is fully
        // shown while MainMenu is hidden and stops taking input.
        Do("wait 0.2", "call GameController.OpenMenu GunStore", "wait 0.05");
        Assert.InRange(Alpha("GunStore"), 0.1f, 0.9f);
        Do("wait 0.1");
        Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("GunStore"), Alpha("MainMenu") });
        Assert.False(Named("MainMenu").GetComponent<CanvasGroup>().interactable);
        // Escape acts as Back and brings MainMenu back.
        Do("key Escape", "wait 0.2");
        Assert.Equal(1, Alpha("MainMenu"));

        // OpenTask shows ContractTask and hides DailyTask.
        Do("call GameController.OpenTask ContractTask");
        Assert.Equal(new[] { 0f, 1f }, new[] { Alpha("DailyTask"), Alpha("ContractTask") });
    }

    [Theory]
    [InlineData("MissionSelection", "GunStore")]
    [InlineData("Tasks", "MainMenu")]
    [InlineData("MoreGames", "MainMenu")]
    [InlineData("GameStore", "MainMenu")]
    [InlineData("Settings", "MainMenu")]
    public void BackFromAMenu(string menu, string back)
    {
        // MissionSelection goes back to GunStore, and every other row goes back to MainMenu.
        Do("wait 0.2", "call GameController.OpenMenu " + menu, "wait 0.2", "call GameController.Back", "wait 0.2");
        Assert.Equal(1, Alpha(back));
        Assert.Equal(0, Alpha(menu));
    }

    [Fact]
    public void BackOnTheMainMenuAsksOnceWhetherToQuit()
    {
        // Two Escapes and one Back on the main menu still leave exactly one Exit dialog under
        // MenuCanvas, with the main menu still shown.
        Do("wait 0.2", "key Escape", "key Escape", "call GameController.Back");
        GameObject exit = Named("Exit");
        Assert.Equal("MenuCanvas", exit.transform.parent.name);
        Assert.Single(UnityStub.Engine.Live<Transform>(), t => t.name == "Exit");
        Assert.Equal(1, Alpha("MainMenu"));
    }

    [Fact]
    public void CashAndGoldCountUpOnScreenAndAreStoredWhenTheCountEnds()
    {
        // 0.1 s into the count the text already shows 1560, but the stored total is still 1500
        // until the count ends.
        Do("wait 0.2", "call GameController.UpdateCash 250", "call GameController.UpdateGold 3", "wait 0.1");
        Assert.Equal(1500, Pref("total_cash"));
        Assert.Equal("1560", TextOf("Cash"));
        Assert.True(Find<GameController>().CashEffect.isPlaying);
        // A second reward while the first still counts adds to it.
        Do("call GameController.UpdateCash 100", "call GameController.UpdateGold 2", "wait 0.7");
        // 1500 + 250 + 100 gives 1850 cash, and 100 + 3 + 2 gives 105 gold.
        Assert.Equal(new[] { 1850, 105 }, new[] { Pref("total_cash"), Pref("total_gold") });
        Assert.Equal(new[] { "1850", "105" }, new[] { TextOf("Cash"), TextOf("Gold") });
    }

    [Fact]
    public void APurchaseTheBalanceCannotCoverIsRefused()
    {
        GameController gc = Find<GameController>();
        // 1501 is more than the 1500 default and is refused. Exactly 100 gold spends the balance
        // to 0, so the next 1 is refused.
        Assert.False(gc.buyFromCash(1501));
        Assert.True(gc.buyFromGold(100));
        Assert.False(gc.buyFromGold(1));
        Assert.Equal(new[] { 1500, 0 }, new[] { Pref("total_cash"), Pref("total_gold") });
        Assert.Equal("0", TextOf("Gold"));
    }

    [Fact]
    public void XpPastTheTargetCarriesOverIntoTheNextLevelWithItsTargetFromPlayerLevels()
    {
        // 130 xp against the level 1 target of 100 gives level 2 with 30 carried over, a new
        // target of 250, and a bar fill of 30/250 = 0.12.
        Do("call GameController.UpdateXP 130");
        Assert.Equal(new[] { 2, 30 }, new[] { Pref("curr_lvl"), Pref("curr_xp") });
        Assert.Equal("30/250", TextOf("Xp"));
        Assert.Equal("2", TextOf("Level"));
        Assert.Equal(30 / 250f, Find<GameController>().xpBar.fillAmount, 3);
    }

    [Fact]
    public void EnergyIsSpentAddedBoughtAndRefilledBelowZero()
    {
        GameController gc = Find<GameController>();
        // UpdateEnergy stores the value it is given, 3, and EnergyAdd adds 5, which gives 8 and a
        // bar of 0.8.
        gc.UpdateEnergy(3);
        gc.EnergyAdd(5);
        Assert.Equal(8, Pref("curr_energy"));
        Assert.Equal(0.8f, gc.energyBar.fillAmount, 3);
        // One unit of energy costs 100 cash: 8 becomes 9 and 1500 becomes 1400. With only 99 cash,
        // the purchase later leaves both values unchanged.
        gc.PurchaseEnergy();
        Assert.Equal(new[] { 9, 1400 }, new[] { Pref("curr_energy"), Pref("total_cash") });
        gc.UpdateEnergy(10);
        Assert.Equal(10, Pref("curr_energy"));
        gc.PurchaseEnergy();
        PlayerPrefs.SetInt("curr_energy", 5);
        PlayerPrefs.SetInt("total_cash", 99);
        gc.PurchaseEnergy();
        Assert.Equal(new[] { 5, 99 }, new[] { Pref("curr_energy"), Pref("total_cash") });
    }

    [Fact]
    public void LevelScoreAndTheFreeCashOffer()
    {
        // UpdateLevel 2 shows the callback "Level 2 Up" with level text 3, and freeCashButton
        // places a FreeCash dialog under MenuCanvas.
        Do("call GameController.UpdateLevel 2", "call GameController.UpdateScore 40", "call GameController.freeCashButton");
        Assert.Equal(new[] { "Level 2 Up", "3", "40" }, new[] { TextOf("Callback"), TextOf("Level"), TextOf("Score") });
        Assert.Equal("MenuCanvas", Named("FreeCash").transform.parent.name);
    }
}
