// Stand-in for the first-person asset the player uses, which can't be had here: its components
// as holders of the members the project's scripts read and set, and nothing more.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public bool restarting;
    public Ironsights IronsightsComponent;
}

public class Ironsights : MonoBehaviour
{
    public bool reloading;
}

public class FPSRigidBodyWalker : MonoBehaviour
{
    public bool sprintActive;
}

public class CameraControl : MonoBehaviour { }

public class WeaponBehavior : MonoBehaviour { }

public class SmoothMouseLook : MonoBehaviour
{
    public float sensitivity;
}
