// Part 2's mission scene, GamePlayDesert, with the FPS asset's stand-ins on the player.
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using static SceneKit;

public static partial class Part2Scenes
{
    static void DesertScene()
    {
    }
}
