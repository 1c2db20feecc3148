// Stand-in for the Unity engine's input and IMGUI (UnityEngine.Input, GUI, GUIStyle): keys, named
// buttons, axes, the mouse and touches are set from outside through UnityStub.Engine; GUI calls
// are recorded in Engine.Gui, and a button returns true when this frame's click falls inside it.
using System;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Escape, Alpha1, Alpha2, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }

        /// <summary>Unity's default axes: Horizontal and Vertical from the arrows and WASD, Fire1 from the mouse; any other axis rests at 0.</summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
                case "Fire1": return GetButton("Fire1") ? 1 : 0;
                default: return 0;
            }
        }

        static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touches.Clear();
            GUI.click = null;
        }

        /// <summary>Holds or releases a key (by its KeyCode name) or a named button.</summary>
        internal static void Hold(string name, bool pressed)
        {
            if (Enum.TryParse(name, true, out KeyCode key)) name = key.ToString();
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed && held.Remove(name)) up.Add(name);
        }

        /// <summary>The mouse, button 0 (Fire1), and one finger, at a screen point.</summary>
        internal static void Pointer(Vector2 position, TouchPhase phase)
        {
            mousePosition = position;
            touches.Add(new Touch { position = position, phase = phase });
            if (phase != TouchPhase.Moved) Hold("Fire1", phase == TouchPhase.Began);
        }
    }

    public class GUIStyle
    {
        public string name = "";
    }

    public static class GUI
    {
        internal static Vector2? click;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static Vector2 offset;

        static Rect Place(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }

        static void Draw(string kind, Rect r, string text, GUIStyle style)
        {
            Engine.Gui.Add(new Engine.GuiItem { kind = kind, rect = Place(r), text = text, style = style == null ? "" : style.name });
        }

        public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text, style); }
        public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image ? image.name : "", null); }

        /// <summary>True once for this frame's click, in GUI coordinates (y down), inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Draw("button", position, text, style);
            if (click == null || !Place(position).Contains(click.Value)) return false;
            click = null;
            return true;
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset += new Vector2(position.x, position.y);
        }

        public static void EndGroup() { offset = groups.Pop(); }
    }
}
