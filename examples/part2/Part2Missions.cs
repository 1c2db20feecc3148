// Part 2's mission scene, GamePlayDesert: the HUD with GamePlayController, the player with the FPS
// asset's stand-ins, the season manager, a bullet-cam bullet and a target, and the helper scripts.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityStub;
using static SceneKit;

public static partial class Part2Scenes
{
    /// <summary>
    /// Builds GamePlayDesert: the HUD canvas carries GamePlayController, whose fields point to its
    /// texts, panels, the pause menu and the player's NavMeshAgent.
    /// </summary>
    static void DesertScene()
    {
        GameObject canvas = Ui("HUD");
        canvas.Add<AudioSource>();
        // The player is built first so its NavMeshAgent exists when gp.agent reads it below.
        GameObject player = Player(canvas);
        var gp = canvas.Add<GamePlayController>();
        gp.click = Clip("click");
        gp.Musics = Go("Music", canvas).Add<AudioSource>();
        gp.GameTimerTxt = Text("Timer", canvas);
        gp.hitText = Text("HitText", canvas);
        gp.targetText = Text("Target", canvas);
        gp.scoreTxt = Text("Score", canvas);
        gp.progressTxt = Text("Progress", canvas);
        gp.blacky = Image("Blacky", canvas);
        gp.PopObj = Ui("Pop", canvas);
        gp.ObjectivePanel = Ui("Objective", canvas);
        gp.ControllerObj = Ui("Controls", canvas);
        gp.CanvasObj = canvas;
        gp.LoadingObj = LoadingPrefab();
        gp.agent = player.GetComponent<NavMeshAgent>();

        // The pause menu is a prefab, not live, holding its click sound and sensitivity slider.
        GameObject pause = Engine.Prefab(Ui("PauseMenu"));
        pause.Add<AudioSource>();
        var menu = pause.Add<PauseMenu>();
        menu.click = Clip("click");
        menu.SensitivitySlider = Ui("Sensitivity", pause).Add<Slider>();
        gp.pauseMenu = pause;

        Seasons();
        Bullet();
        // A solid 1 by 2 by 1 box tagged Body at (0, 1, 7), straight ahead along +z from the
        // bullet's start at (0, 1, 0).
        Go("Enemy").At(0, 1, 7).Box(1, 2, 1, false).tag = "Body";
        Go("Point").At(6, 0, 4);
        Go("Screenshots").Add<TakeScreenshot>();
        // A second camera away from the player; the player's eye camera is the one tagged
        // MainCamera.
        GameObject free = Go("FreeCamera").At(0, 10, -10);
        free.Add<Camera>();
        free.Add<MoveCamera>();
        Go("HighScores").Add<HighScore>();
        var fade = Image("Fade", canvas).gameObject.Add<ScreenFade>();
        fade.Speed = 0.1f;
    }

    /// <summary>
    /// The player has a kinematic Rigidbody, so physics does not move it, and its eye camera at
    /// height 1.6 holds the guns as children.
    /// </summary>
    static GameObject Player(GameObject canvas)
    {
        GameObject player = Go("Player");
        player.Add<Rigidbody>().isKinematic = true;
        // IronsightsComponent is the Ironsights on the same object.
        player.Add<FPSPlayer>().IronsightsComponent = player.Add<Ironsights>();
        player.Add<FPSRigidBodyWalker>();
        player.Add<NavMeshAgent>();
        player.Add<SmoothMouseLook>();
        player.Add<MouseLooking>();
        var damage = player.Add<PlayerDamage>();
        damage.HealthBar = Image("Health", canvas);
        damage.bloodEffect = Image("Blood", canvas);
        GameObject eye = Go("Camera", player).At(0, 1.6f, 0);
        eye.tag = "MainCamera";
        eye.Add<Camera>();
        eye.Add<CameraControl>();
        var input = player.Add<InputControl>();
        input.Guns = new List<WeaponBehavior>();
        // Guns lists M1911, M24 and Barrett in that order, so index 2 is Barrett; Sniper starts
        // empty.
        foreach (string gun in new[] { "M1911", "M24", "Barrett" }) input.Guns.Add(Go(gun, eye).Add<WeaponBehavior>());
        input.Sniper = new List<WeaponBehavior>();
        input.MovingSound = new[] { Clip("steps 1"), Clip("steps 2") };
        input.WeaponCamera = eye.GetComponent<Camera>();
        input.ZoomImage = Ui("Zoom", canvas);
        input.WeaponSwitcherButton = Ui("SwitchWeapon", canvas);
        return player;
    }

    /// <summary>
    /// SceneManager1 gets six surface materials and, for each of spring, snow and autumn, a texture
    /// per surface, a day and a dusk sky, and two sun colours.
    /// </summary>
    static void Seasons()
    {
        var s = Go("SceneManager").Add<SceneManager1>();
        s.ground = Material("ground");
        s.trees = Material("trees");
        s.ground_rocks = Material("ground rocks");
        s.side_rocks = Material("side rocks");
        s.water_rocks = Material("water rocks");
        s.flowers = Material("flowers");
        s.spring_Ground = Texture("spring ground");
        s.spring_Trees = Texture("spring trees");
        s.spring_ground_rocks = Texture("spring ground rocks");
        s.spring_side_rocks = Texture("spring side rocks");
        s.spring_water_rocks = Texture("spring water rocks");
        s.spring_flowers = Texture("spring flowers");
        s.snow_Ground = Texture("snow ground");
        s.snow_Trees = Texture("snow trees");
        s.snow_ground_rocks = Texture("snow ground rocks");
        s.snow_side_rocks = Texture("snow side rocks");
        s.snow_water_rocks = Texture("snow water rocks");
        s.snow_flowers = Texture("snow flowers");
        s.autumn_Ground = Texture("autumn ground");
        s.autumn_Trees = Texture("autumn trees");
        s.autumn_ground_rocks = Texture("autumn ground rocks");
        s.autumn_side_rocks = Texture("autumn side rocks");
        s.autumn_water_rocks = Texture("autumn water rocks");
        s.autumn_flowers = Texture("autumn flowers");
        s.spring = Material("spring sky");
        s.spring_dusk = Material("spring dusk sky");
        s.snow = Material("snow sky");
        s.snow_dusk = Material("snow dusk sky");
        s.autumn = Material("autumn sky");
        s.autumn_dusk = Material("autumn dusk sky");
        // The sun is a Light; the six colours below are two per season, Day and Dust.
        s.directionalLightObj = Go("Sun").Add<Light>();
        s.DirectionLightColor_SpringDay = new Color32(255, 244, 214, 255);
        s.DirectionLightColor_SpringDust = new Color32(255, 170, 120, 255);
        s.DirectionLightColor_SnowDay = new Color32(220, 235, 255, 255);
        s.DirectionLightColor_SnowDust = new Color32(150, 160, 210, 255);
        s.DirectionLightColor_AutumnDay = new Color32(255, 220, 160, 255);
        s.DirectionLightColor_AutumnDust = new Color32(230, 120, 70, 255);
        s.SnowEffect = Go("Snow").Add<ParticleSystem>();
    }

    /// <summary>A sniper bullet waiting in the scene, inactive until the shot: the FPS asset's weapon would fire it.</summary>
    static void Bullet()
    {
        GameObject bullet = Go("Bullet").At(0, 1, 0);
        // The box runs from -0.1 to 0.5 along z, shifted forward toward the target.
        BoxCollider box = bullet.Box(0.2f, 0.2f, 0.6f, false);
        box.center = new Vector3(0, 0, 0.2f);
        bullet.Add<Rigidbody>().isKinematic = true;
        var b = bullet.Add<Bullet_Preset_Controller>();
        // At sets world coordinates, so BulletCam sits 0.2 above and 1 behind the bullet at (0, 1,
        // 0); its MotionBlur starts disabled.
        b.Cam = Go("BulletCam", bullet).At(0, 1.2f, -1);
        b.Cam.Add<Camera>();
        b.Cam.Add<MotionBlur>().enabled = false;
        b.ChildBullet = Mesh(Go("BulletMesh", bullet));
        b.Explosion = Go("Explosion", bullet);
        b.Explosion.SetActive(false);
        b.Extras = new[] { Go("Trail", bullet) };
        // Deactivated after its children are made, so the whole bullet, camera included, waits
        // inactive.
        bullet.SetActive(false);
    }
}
