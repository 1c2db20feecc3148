// Stand-in for Unity's Standard Assets (UnityStandardAssets): the MotionBlur image effect as a
// behaviour to enable (nothing is rendered), and CrossPlatformInputManager reading the stand-in Input.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) { return Input.GetButton(name); }
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
    }
}
