// Stand-in for the Easy Touch asset's ETCInput: its axes read the stand-in Input.
using UnityEngine;

public static class ETCInput
{
    public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
}
