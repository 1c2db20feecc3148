// Part 2's bottle-shooting game: its menu in Main and the Gameplay scene.
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using static SceneKit;

public static partial class Part2Scenes
{
    static void BottleMenu()
    {
    }

    static void GameplayScene()
    {
    }
}
