/*
 * Field attribute carrying a method name and button width for an inspector drawer to read.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute
{
    public readonly string MethodName;

    private float _buttonWidth = kDefaultButtonWidth;

    public InspectorButtonAttribute(string MethodName)
    {
        this.MethodName = MethodName;
    }


    public float ButtonWidth
    {
        get { return _buttonWidth; }
        set { _buttonWidth = value; }
    }

    /// <summary>
    /// Read only when an attribute is constructed, so changing it affects later attributes only.
    /// </summary>
    public static float kDefaultButtonWidth = 150;
}
