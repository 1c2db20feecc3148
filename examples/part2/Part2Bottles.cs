// Part 2's bottle-shooting game: its menu in Main and the Gameplay scene, where each level's
// targets stand in a line ahead of the player, so each shot at the screen centre hits the nearest.
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using static SceneKit;

public static partial class Part2Scenes
{
    /// <summary>
    /// One price per gun, indexed by gunID: the first two cost 0 and six entries make six Gun
    /// objects.
    /// </summary>
    static readonly int[] GunPrices = { 0, 0, 2000, 4000, 6000, 20000 };

    /// <summary>
    /// Deactivates and returns the object, so popups can be built hidden inline.
    /// </summary>
    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static GameObject Animated(string name, GameObject parent)
    {
        GameObject g = Ui(name, parent);
        g.Add<Animator>();
        return g;
    }

    /// <summary>
    /// Builds Main: MainUIController on the canvas with its panels, the gun shop, three level
    /// buttons, the rate-us and ad objects, and a ball bouncing on a floor.
    /// </summary>
    static void BottleMenu()
    {
        GameObject canvas = Ui("BottleCanvas");
        var ui = canvas.Add<MainUIController>();
        // This CanvasGroup is shared with WeaponSelection below.
        ui.mainCanvas = canvas.Add<CanvasGroup>();
        ui.mainMenu = Animated("BottleMainMenu", canvas);
        ui.gunSelection = Animated("GunSelection", canvas);
        ui.levelsSelection = Animated("LevelSelection", canvas);
        // Each popup is a Text, hidden at start.
        ui.loading = Hidden(Text("BottleLoading", canvas, "Loading...").gameObject);
        ui.moreGamesPopup = Hidden(Text("MoreGamesPopup", canvas, "More games").gameObject);
        ui.privacyPolicyPopup = Hidden(Text("PrivacyPolicyPopup", canvas, "Privacy policy").gameObject);
        ui.quitDialog = Hidden(Text("QuitDialog", canvas, "Exit the game?").gameObject);

        GameObject shop = Ui("Weapons", canvas);
        shop.Add<AudioSource>();
        var weapons = shop.Add<WeaponSelection>();
        weapons.clicksound = Clip("click");
        weapons.mainCanvas = ui.mainCanvas;
        // TotalCash sits inside the gun-selection panel.
        weapons.totalCash = Text("TotalCash", ui.gunSelection);
        weapons.gunBuyPopUp = Hidden(Text("BuyPopup", canvas, "Buy this gun?").gameObject);
        weapons.notEnoughCash = Hidden(Text("NotEnoughCash", canvas, "Not enough cash").gameObject);
        weapons.guns = new GameObject[GunPrices.Length];
        // Gun i gets gunID i and price GunPrices[i], e.g. Gun4 costs 6000; each has buy and play
        // buttons and a price text.
        for (int i = 0; i < GunPrices.Length; i++)
        {
            GameObject gun = Ui("Gun" + i, ui.gunSelection);
            var status = gun.Add<WeaponStatus>();
            status.gunID = i;
            status.gunPrice = GunPrices[i];
            status.buyBtn = Button("BuyButton", gun).gameObject;
            status.playBtn = Button("PlayButton", gun).gameObject;
            status.pricePanel = Text("Price", gun, GunPrices[i].ToString()).gameObject;
            weapons.guns[i] = gun;
        }

        for (int i = 0; i < 3; i++)
        {
            // LevelButton1 gets levelNo 0, so each button's number is one above its levelNo.
            Button b = Button("LevelButton" + (i + 1), ui.levelsSelection);
            var level = b.gameObject.Add<LevelSelection>();
            level.levelNo = i;
            level.levelTxt = Text("Number", b.gameObject);
            level.levelLock = Image("Lock", b.gameObject).gameObject;
            level.starPanel = Ui("Stars", b.gameObject);
            level.star = new[] { Ui("Star1", level.starPanel), Ui("Star2", level.starPanel), Ui("Star3", level.starPanel) };
            level.levelTimeText = Text("Time", b.gameObject);
        }

        RateUsAndAds();
        // The hidden MoreGamesList is MoreGame's only child.
        Hidden(Text("MoreGamesList", Go("MoreGame").Add<MoreGame>().gameObject, "Our other games").gameObject);
        Go("AdsTest").Add<AdsTest>();
        // The ball starts 2 above a floor at y 0, at z 30, falling at 4 a second; its
        // BounceCounter gets the Sheet object's UnityDataConnector.
        GameObject ball = Go("BounceBall").At(0, 2, 30);
        ball.Box(0.5f, 0.5f, 0.5f, false);
        ball.Add<Rigidbody>().velocity = new Vector3(0, -4, 0);
        ball.Add<BounceCounter>().conn = Go("Sheet").Add<UnityDataConnector>();
        Go("Floor").At(0, 0, 30).Box(10, 0.2f, 10, false);
    }

    /// <summary>
    /// A target: a mesh with a solid box as ParentCollider, which BottleShooter's ray can hit;
    /// every target has a FriendDown prefab and ExplodingFruit, and enemies also an Animator with
    /// StopAnimator.
    /// </summary>
    static GameObject Target(string name, GameObject wave, float x, float z, bool enemy)
    {
        // Targets stand at y 1, the height of PlayerPlace.
        GameObject t = Mesh(Go(name, wave)).At(x, 1, z);
        var hit = t.Add<BottleHit>();
        hit.isEnemy = enemy;
        hit.ParentCollider = t.Box(0.5f, 1, 0.5f, false);
        hit.freindlyDeadBody = Prop("FriendDown");
        hit.freindlyDeadBody.Add<AtAnimCall>().parent = hit.freindlyDeadBody;
        t.Add<ExplodingFruit>();
        if (enemy) t.Add<StopAnimator>().animator = t.Add<Animator>();
        return t;
    }

    /// <summary>A level prefab: targets per wave as (x, z, enemy), all waves in front of the player at the origin.</summary>
    static GameObject LevelPrefab(string name, int environment, int time, int star1, int star2, int bullets, int cash, params (float x, float z, bool enemy)[][] waves)
    {
        // The level root is a prefab, not a live object.
        GameObject root = Engine.Prefab(Go(name));
        var level = root.Add<Level>();
        level.environment = environment;
        level.levelsTime = time;
        level.star1MinTime = star1;
        level.star2MinTime = star2;
        level.levelsBullet = bullets;
        level.levelsCashFor1Star = cash;
        // PlayerPlace at (0, 1, 0); targets at x 0 stand straight ahead of it along +z.
        level.playerTransform = Go("PlayerPlace", root).At(0, 1, 0).transform;
        level.levelsWave = new Level.Wave[waves.Length];
        for (int w = 0; w < waves.Length; w++)
        {
            GameObject parent = Go("Wave" + (w + 1), root);
            var wave = new Level.Wave { waveParent = parent };
            foreach (var t in waves[w])
            {
                // Targets are numbered by their order in the wave whatever their kind: Level1's
                // first wave gives Bottle1, Friend2 and Bottle3, counted as 2 enemies and 1
                // friend.
                Target((t.enemy ? "Bottle" : "Friend") + (parent.transform.childCount + 1), parent, t.x, t.z, t.enemy);
                if (t.enemy) wave.levelsEnemy++;
                else wave.levelsFriendly++;
            }
            level.levelsWave[w] = wave;
        }
        return root;
    }

    static void GameplayScene()
    {
        // The player object is the main camera itself and holds BottleShooter, which casts from
        // Camera.main through the screen centre.
        GameObject player = Go("BottlePlayer");
        player.tag = "MainCamera";
        player.Add<Camera>();
        player.Add<BottleShooter>();

        var levels = Go("Levels").Add<LevelsController>();
        levels.ourPlayer = player;
        // The levels below give 0 or 1 as environment.
        levels.environments = new[] { Go("Desert"), Go("Forest") };
        // Level1 has 4 bullets for 4 enemies; in Level2 and Level3 the friend stands aside at x 3
        // or -3, off the centre line, and Level3 has exactly 3 bullets for its 3 enemies.
        levels.levels = new[]
        {
            LevelPrefab("Level1", 0, 60, 40, 20, 4, 50,
                new[] { (0f, 6f, true), (0f, 8f, false), (0f, 10f, true) },
                new[] { (0f, 7f, true), (0f, 9f, true) }),
            LevelPrefab("Level2", 1, 45, 30, 15, 4, 80,
                new[] { (0f, 6f, true), (3f, 8f, false), (0f, 9f, true) },
                new[] { (0f, 7f, true) }),
            LevelPrefab("Level3", 0, 40, 25, 10, 3, 100,
                new[] { (0f, 6f, true), (-3f, 7f, false) },
                new[] { (0f, 7f, true), (0f, 9f, true) }),
        };

        GameObject hud = Ui("BottleHUD");
        var ui = hud.Add<GamePlayUIController>();
        // The HUD and the level controller are given each other, so each reaches the other without
        // a lookup.
        ui._levelController = levels;
        levels._UIController = ui;
        // BottleShooter fires only while this CanvasGroup is interactable.
        ui.hudCanvasGroup = hud.Add<CanvasGroup>();
        ui.hudWaveText = Text("Wave", hud);
        ui.hudBottlesText = Text("Bottles", hud);
        ui.hudBulletText = Text("Bullets", hud);
        ui.hudTimeText = Text("Time", hud);
        ui.hudLevelStar = new[] { Ui("HudStar1", hud), Ui("HudStar2", hud), Ui("HudStar3", hud) };
        GameObject start = Hidden(Ui("StartDialog", hud));
        ui.levelsStartDialog = start;
        ui.bottlesText = Text("TotalBottles", start);
        ui.bulletText = Text("TotalBullets", start);
        ui.timeText = Text("TotalTime", start);
        GameObject complete = Hidden(Ui("CompleteDialog", hud));
        ui.levelCompleteDialog = complete;
        ui.CashText = Text("Reward", complete);
        ui.usedBulletText = Text("UsedBullets", complete);
        ui.usedTimeText = Text("UsedTime", complete);
        ui.playerLevelStar = new[] { Ui("Star1", complete), Ui("Star2", complete), Ui("Star3", complete) };
        ui.pauseDialog = Hidden(Text("PauseDialog", hud, "Paused").gameObject);
        ui.gameOverDialog = Hidden(Text("GameOverDialog", hud, "Level failed").gameObject);
        ui.loading = Hidden(Text("Loading", hud, "Loading...").gameObject);

        // Both scenes call RateUsAndAds, so each has its own RateUS_Popup and AddsManager, whose
        // Awake sets the static instance.
        RateUsAndAds();
    }

    static void RateUsAndAds()
    {
        var rate = Go("RateUs").Add<RateUS_Popup>();
        // A hidden child of RateUs that CheckRateUS activates.
        rate.popup = Hidden(Text("RatePopup", rate.gameObject, "Rate us 5 stars!").gameObject);
        rate.storeURL = "https://store.example/bottle-shooting";
        Go("Ads").Add<AddsManager>();
    }
}
