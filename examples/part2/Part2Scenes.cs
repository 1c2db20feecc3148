// Part 2's scenes as the editor would hold them: the game's own classes with their inspector fields
// set and blank placeholder art. This file: the scene table and the mission menu in Main.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using static SceneKit;

public static partial class Part2Scenes
{
    /// <summary>
    /// Registers the three scenes in call order, so Main gets build index 0, Gameplay 1 and
    /// GamePlayDesert 2; a load by name matches these names without regard to case.
    /// </summary>
    public static void Add()
    {
        Engine.AddScene("Main", MainScene);
        Engine.AddScene("Gameplay", GameplayScene);
        Engine.AddScene("GamePlayDesert", DesertScene);
    }

    static void MainScene()
    {
        MissionMenu();
        BottleMenu();
    }

    /// <summary>
    /// Marked as a prefab, the message gets no Awake or Start in the scene; only copies made by
    /// Instantiate run, each carrying its Message text.
    /// </summary>
    static GameObject Message(string name, string text)
    {
        GameObject g = Engine.Prefab(Ui(name));
        Text("Message", g, text);
        return g;
    }

    static GameObject LoadingPrefab()
    {
        GameObject g = Engine.Prefab(Ui("Loading"));
        // The bar is the prefab's own child image, so in a copy made by Instantiate the bar points
        // at the copied image.
        g.Add<Loading>().bar = Image("Bar", g);
        return g;
    }

    static void MissionMenu()
    {
        GameObject canvas = Ui("MenuCanvas");
        // MainScene runs as the scene's build action, and the engine holds back waking until that
        // build ends, so GameController's Awake and OnEnable see every field set below.
        var gc = canvas.Add<GameController>();
        gc.callback = Text("Callback", canvas);
        gc.popup = Message("ExitPopup", "Quit the game?");
        gc.FreeCash = Message("FreeCash", "Watch a video for free cash");
        gc.GameUp = Message("GameUp", "Mission complete");
        gc.GameOver = Message("GameOver", "Mission failed");
        GameObject header = Ui("Header", canvas);
        header.Add<PlayerLevels>();
        gc.lvlTxt = Text("Level", header);
        gc.xpText = Text("Xp", header);
        gc.xpBar = Image("XpBar", header);
        gc.energyBar = Image("EnergyBar", header);
        gc.goldTxt = Text("Gold", header);
        gc.cashTxt = Text("Cash", header);
        gc.scoreTxt = Text("Score", header);
        gc.CashEffect = Go("CashEffect", canvas).Add<ParticleSystem>();
        gc.GoldEffect = Go("GoldEffect", canvas).Add<ParticleSystem>();
        // Tasks holds the daily panel at index 0 and the contract panel at index 1.
        gc.Tasks = new[] { Panel("DailyTask", canvas), Panel("ContractTask", canvas) };
        // This order fixes the indices of Menues: 1 is MissionSelection and 3 is GunStore, and the
        // lines below read both by number, so reordering the names hands them the wrong panels.
        string[] menus = { "MainMenu", "MissionSelection", "Tasks", "GunStore", "MoreGames", "GameStore", "Settings" };
        gc.Menues = Array.ConvertAll(menus, m => Panel(m, canvas));
        foreach (GameObject m in gc.Menues) m.GetComponent<CanvasGroup>().alpha = 0;
        GameObject store = gc.Menues[3];
        // Both tab contents sit under the GunStore panel, and each of the two stores gets the same
        // pair, so each can reach the other tab's content.
        GameObject rifles = Ui("RifleContent", store), snipers = Ui("SniperContent", store);
        // The price goes in as the price label's text: 1000 cash for the M24 on the rifle tab, and
        // 50 gold for the Barrett on the sniper tab.
        Store(gc, rifles, rifles, snipers, "M24", "Rifle", "cash", "1000");
        Store(gc, snipers, rifles, snipers, "Barrett", "Sniper", "gold", "50");
        Missions(gc.Menues[1]);
    }

    /// <summary>One store tab: its GunStore is set up in the inspector for the gun it sells.</summary>
    static void Store(GameController gc, GameObject tab, GameObject rifles, GameObject snipers, string gun, string type, string priceType, string price)
    {
        tab.Add<AudioSource>();
        var gs = tab.Add<GunStore>();
        gs.GC = gc;
        gs.clicksound = Clip("click");
        gs.Name = gun;
        gs.TypeOfGun = type;
        gs.priceType = priceType;
        gs.CurrentGunName = Text("GunName", tab);
        gs.CurrentGunPrice = Text("GunPrice", tab, price);
        gs.priceIcon = Image("PriceIcon", tab);
        gs.cashIcon = Sprite("cash");
        gs.goldIcon = Sprite("gold");
        gs.buyBtn = Button("Buy", tab);
        gs.buySprite = Sprite("buy");
        gs.equipSprite = Sprite("equip");
        gs.equippedSprite = Sprite("equipped");
        gs.RifleContent = rifles;
        gs.SniperContent = snipers;
        gs.GunImg = Image("GunImage", tab);
        gs.rangeBar = Image("Range", tab);
        gs.clipBar = Image("Clip", tab);
        gs.accuracyBar = Image("Accuracy", tab);
        gs.damageBar = Image("Damage", tab);
        // Every store gets the same one-sprite list per gun type, whichever gun it sells.
        gs.RifleSprites = new[] { Sprite("M24") };
        gs.SniperSprites = new[] { Sprite("Barrett") };
        gs.selected = Sprite("selected");
        gs.unselected = Sprite("unselected");
        gs.RifleGuns = Button("RifleTab", tab);
        gs.SniperGuns = Button("SniperTab", tab);
    }

    /// <summary>
    /// Builds a child panel named after the series and fills one series from its parts; name Sniper
    /// with guns M24 and Barrett makes SniperSeries holding SniperButton, with myGuns keeping the
    /// M24 and Barrett sprites in that order.
    /// </summary>
    static PlayModes.series Series(GameObject parent, string name, PlayModes.series.type type, params string[] guns)
    {
        GameObject p = Ui(name + "Series", parent);
        return new PlayModes.series
        {
            Series_type = type,
            panel_title_series = Text("Title", p),
            panel_currentLevelText = Text("Level", p),
            panel_currentObjText = Text("Objective", p),
            panel_currentCashRewardText = Text("CashReward", p),
            panel_currentGoldRewardText = Text("GoldReward", p),
            panel_currentGunText = Text("Gun", p),
            weatherIcon = Image("Weather", p),
            panel_currentGun = Image("GunImage", p),
            myGuns = guns.Select(Sprite).ToArray(),
            equip = Sprite("equip"),
            equiped = Sprite("equipped"),
            equipBtn = Button("Equip", p),
            currentLevel_info = Text("Info", p),
            mainButton = Button(name + "Button", p),
        };
    }

    static void Missions(GameObject panel)
    {
        panel.Add<AudioSource>();
        var pm = panel.Add<PlayModes>();
        pm.click = Clip("click");
        pm.PlayGameBtn = Button("Play", panel);
        pm.sunnyIcon = Sprite("sunny");
        pm.cloudyIcon = Sprite("cloudy");
        pm.SniperSeriesBtn = Button("SniperSeriesButton", panel);
        pm.AssaultSeriesBtn = Button("AssaultSeriesButton", panel);
        pm.LoadingObj = LoadingPrefab();
        // GameSeries index 0 is the sniper series of Rifle type and index 1 the assault series of
        // Shot_Gun type.
        pm.GameSeries = new[]
        {
            Series(panel, "Sniper", PlayModes.series.type.Rifle, "M24", "Barrett"),
            Series(panel, "Assault", PlayModes.series.type.Shot_Gun, "Remington", "Saiga"),
        };
    }
}
