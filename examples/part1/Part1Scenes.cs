// Part 1's scenes as the editor would hold them: the game's own classes with their inspector fields
// set, blank placeholder art, and the camera looking along +z at a row of five bottles.
using UnityEngine;
using UnityStub;
using static SceneKit;

/// <summary>
/// Registers part 1's four scenes by name; each builder creates its scene's objects and fills the
/// fields an inspector would.
/// </summary>
public static class Part1Scenes
{
    /// <summary>
    /// Given to the same three fields of Startup, Levels and BombHit, so the three screens always
    /// agree on them.
    /// </summary>
    public const int ShieldLevel = 2, BombLevel = 3, BonusLevelInterval = 4;

    public static void Add()
    {
        // These names are what LoadLevel takes; Program starts at Startup.
        Engine.AddScene("Startup", Startup);
        Engine.AddScene("Main", MainScene);
        Engine.AddScene("Levels", LevelsScene);
        Engine.AddScene("BombHit", BombHitScene);
    }

    static void Startup()
    {
        var s = Go("Startup").Add<Startup>();
        // The style names are what the press command matches, e.g. "press startgame".
        s.startgameStyle = Style("startgame");
        s.continueStyle = Style("continue");
        s.quitStyle = Style("quit");
        s.textStyle = Style("text");
        s.blackStyle = Style("black");
        s.background = Texture("startup background");
        s.shieldLevel = ShieldLevel;
        s.bombLevel = BombLevel;
        s.bonusLevelInterval = BonusLevelInterval;
    }

    static TextMesh Pop(string name)
    {
        // Each popup is a prefab holding a Popup and a TextMesh; the TextMesh is returned so its
        // text can be set, as for Yes! and Bravo! below.
        GameObject g = Prop(name);
        g.Add<Popup>();
        return g.Add<TextMesh>();
    }

    static void MainScene()
    {
        // The camera sits at z -10 and y 0.3, looking along +z toward the bottles at z 2.
        GameObject cam = Go("Main Camera").At(0, 0.3f, -10);
        cam.tag = "MainCamera";
        cam.Add<Camera>();
        cam.Add<AudioSource>();
        var gc = cam.Add<GameController>();
        string[] colours = { "red", "green", "blue" };
        // The three arrays are index-aligned by colour, so index 1 is green in all three.
        gc.Bottels = System.Array.ConvertAll(colours, c => Texture("bottle " + c));
        gc.BrokenBottels = System.Array.ConvertAll(colours, c => Texture("broken bottle " + c));
        gc.BrokenBottelsAnimation = System.Array.ConvertAll(colours, c => Material("breaking " + c));
        gc.BrokeAnimation = Prop("BrokeAnimation");

        // The ball is a prefab with a solid box and a Rigidbody, handed to GameController as
        // Player.
        GameObject ball = Prop("Player");
        ball.Box(0.5f, 0.5f, 0.5f, false);
        ball.Add<Rigidbody>();
        ball.Add<Player>();
        gc.Player = ball;

        // One popup of each kind is shared by every bottle.
        TextMesh scorePop = Pop("ScorePop"), yesPop = Pop("YesPop"), bravoPop = Pop("BravoPop");
        yesPop.text = "Yes!";
        bravoPop.text = "Bravo!";
        Transform yesPos = Go("YesPos").At(-1.5f, 2, 2).transform, bravoPos = Go("BravoPos").At(1.5f, 2, 2).transform;
        // maxBottle sizes BottlePlane and the loop below, so the two always match.
        gc.maxBottle = 6;
        gc.BottlePlane = new GameObject[gc.maxBottle];
        for (int i = 0; i < gc.maxBottle; i++)
        {
            // Six bottles 1.5 apart from x -3.75 stand at -3.75, -2.25, -0.75, 0.75, 2.25 and
            // 3.75, centred on the camera's x of 0.
            GameObject b = Mesh(Go("Bottle" + (i + 1)).At(-3.75f + 1.5f * i, 0, 2));
            // Trigger boxes, so the ball enters them and the entry is reported instead of a
            // bounce.
            b.Box(0.9f, 1, 0.4f, true);
            b.Add<AudioSource>();
            b.Add<Animation>();
            var c = b.Add<BottleColider>();
            // myPosition is i, the same index as BottlePlane[i].
            c.myPosition = i;
            c.BreakSound = Clip("break");
            c.HitSound = Clip("hit");
            c.scorePop = scorePop;
            c.yesPop = yesPop;
            c.bravoPop = bravoPop;
            c.yesPos = yesPos;
            c.bravoPos = bravoPos;
            gc.BottlePlane[i] = b;
        }
        // SpawnPoint at z -9 is one unit in front of the camera, between it and the bottles.
        gc.SpwanPoint = Go("SpawnPoint").At(0, 0, -9).transform;

        GameObject shield = Prop("Shield");
        // The shield's box is moved 0.8 toward the camera from the shield's own position.
        shield.Box(1.2f, 1.5f, 0.2f, true).center = new Vector3(0, 0, -0.8f);
        shield.Add<AudioSource>();
        shield.Add<Shield>().reflectSound = Clip("reflect");
        gc.shield = shield;
        gc.stars = Prop("Stars");

        GameObject bomb = Prop("Bomb");
        bomb.Box(0.8f, 1.8f, 0.5f, true);
        bomb.Add<AudioSource>();
        var bombScript = bomb.Add<Bomb>();
        bombScript.bombAnimation = Prop("BombAnimation");
        bombScript.exploisionSound = Clip("explosion");
        gc.bombObj = bomb;

        gc.resumeStyle = Style("resume");
        gc.quitStyle = Style("quit");
        gc.leftblueStyle = Style("leftblue");
        gc.rightblueStyle = Style("rightblue");
        gc.leftblackStyle = Style("leftblack");
        gc.rightblackStyle = Style("rightblack");
        gc.timeupPos = Go("TimeUpPos").At(0, 1, 0).transform;
        GameObject timeUp = Prop("TimeUp");
        timeUp.Add<TimeUP>();
        gc.TimeupObj = timeUp;
        gc.timeAudio = Clip("time up");
        gc.starSound = Clip("stars");

        // BackWall at z 6 is behind the bottles at z 2, a 40 by 20 trigger holding PlayerDestroy.
        Go("BackWall").At(0, 0, 6).Box(40, 20, 1, true).gameObject.Add<PlayerDestroy>();
    }

    static void LevelsScene()
    {
        // Gets the same three level numbers as Startup and BombHit.
        var l = Go("Levels").Add<Levels>();
        l.background = Texture("levels background");
        l.textStyle = Style("text");
        l.blackStyle = Style("black");
        l.restartStyle = Style("restart");
        l.retryStyle = Style("retry");
        l.nextStyle = Style("next");
        l.quitStyle = Style("quit");
        l.shieldLevel = ShieldLevel;
        l.bombLevel = BombLevel;
        l.bonusLevelInterval = BonusLevelInterval;
    }

    static void BombHitScene()
    {
        var b = Go("BombHit").Add<BombHit>();
        b.background = Texture("bomb background");
        b.textStyle = Style("text");
        b.blackStyle = Style("black");
        b.restartStyle = Style("restart");
        b.retryStyle = Style("retry");
        b.newgameStyle = Style("newgame");
        b.quitStyle = Style("quit");
        b.shieldLevel = ShieldLevel;
        b.bombLevel = BombLevel;
        b.bonusLevelInterval = BonusLevelInterval;
    }
}
