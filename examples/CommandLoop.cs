// The examples' command loop, shared by both parts: it starts the stand-in engine on a part's
// scenes, reads commands from standard input, one a line, and prints what the scripts drew,
// wrote and logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Object = UnityEngine.Object;

/// <summary>
/// Its only state is the static logged counter, which Run and Flush share, so two sessions run in
/// one process would share it; Execute, Call and Show are public and can also be driven directly.
/// </summary>
public static class CommandLoop
{
    /// <summary>
    /// Count of Engine.Log entries already printed; Flush starts from here, so each entry is
    /// printed once.
    /// </summary>
    static int logged;

    /// <summary>Starts at firstScene with the PlayerPrefs kept for this product, then runs the commands until quit or the end of input.</summary>
    public static void Run(string product, Action addScenes, string firstScene, TextReader input, TextWriter output)
    {
        // PERSISTENT_DATA_PATH, when set, overrides the data folder; otherwise it is a subfolder
        // named by product under the user's local application data, so the two parts keep separate
        // saves.
        Engine.Reset(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), product));
        // addScenes runs before LoadLevel, so the scene named by firstScene has been added when it
        // is looked up.
        addScenes();
        Application.LoadLevel(firstScene);
        // One Engine.Step before the first command lets the loaded scene start, so what it logs
        // while starting is printed by the Flush below.
        Engine.Step();
        // Zeroing logged makes this Flush print Engine.Log from its first entry.
        logged = 0;
        Flush(output);
        string line;
        // Engine.Quitting is checked before each read, so once the game quits no further line is
        // read.
        while (!Engine.Quitting && (line = input.ReadLine()) != null)
        {
            // A null separator array splits on any whitespace and RemoveEmptyEntries drops the
            // gaps, so "  click  10 20 " gives click, 10 and 20.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with # are skipped and not echoed.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            output.WriteLine("> " + line.Trim());
            // A failing command prints one error line and the loop goes on; reflection wraps a
            // called method's exception in TargetInvocationException, so InnerException carries
            // the game's own message.
            try { Execute(words, output); }
            catch (Exception e) { output.WriteLine("error: " + (e.InnerException ?? e).Message); }
            // Whatever this command logged is printed right after its echo and output.
            Flush(output);
        }
        // Closing the game writes the PlayerPrefs, as Unity does on exit.
        if (!Engine.Quitting) PlayerPrefs.Save();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same on any machine locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Argument counts are not checked: a missing word throws IndexOutOfRangeException, which Run
    /// prints as an error line.
    /// </summary>
    public static void Execute(string[] w, TextWriter output)
    {
        switch (w[0])
        {
            case "wait": Engine.Run(F(w[1])); break;
            case "click": Engine.Click(F(w[1]), F(w[2])); break;
            case "swipe": Engine.Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "key": Engine.Key(w[1]); break;
            case "press":
                // press picks the first button OnGUI drew last frame whose style name matches,
                // e.g. "press resume" clicks the button drawn with the style named resume.
                Engine.GuiItem b = Engine.Gui.FirstOrDefault(g => g.kind == "button" && g.style == w[1]);
                if (b == null) throw new ArgumentException("no button with style " + w[1] + " was drawn last frame");
                // GUI rects measure y down from the top while Click takes y up from the bottom, so
                // a button centred at GUI y 100 on a 600-high screen is clicked at y 500.
                Engine.Click(b.rect.center.x, Screen.height - b.rect.center.y);
                break;
            case "call": Call(w[1], w.Skip(2).ToArray(), output); break;
            // Lists print as their items joined by commas, as Get formats them.
            case "get": output.WriteLine(w[1] + " = " + Get(w[1])); break;
            // The optional word filters show's lines by case-insensitive substring.
            case "show": Show(w.Length > 1 ? w[1] : null, output); break;
            case "prefs":
                // Keys are filtered by substring like show's lines; invariant culture prints a
                // float with a dot.
                foreach (var p in PlayerPrefs.All)
                    if (Holds(p.Key, w.Length > 1 ? w[1] : null)) output.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                break;
            // The value is the rest of the line rejoined with single spaces, so a string may hold
            // spaces but runs of spaces collapse to one.
            case "set": Set(w[1], w[2], string.Join(" ", w.Skip(3))); break;
            case "quit": Application.Quit(); break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }

    /// <summary>What [Object/]Type.member names: the scene's active component of that type (on the object of that name), or with GameObject the named game object itself, active or not.</summary>
    static object Target(string target, out string type, out string member)
    {
        // The member is what follows the last dot and the owner what precedes the first slash:
        // "Canvas/Button.onClick" gives slash 6, dot 13, type Substring(7, 6) = "Button", member
        // "onClick"; with no slash, slash is -1 and the type starts at index 0.
        int dot = target.LastIndexOf('.'), slash = target.IndexOf('/');
        string name = target.Substring(slash + 1, dot - slash - 1), owner = slash < 0 ? null : target.Substring(0, slash);
        type = name;
        member = target.Substring(dot + 1);
        if (name == "GameObject") return Engine.Objects().FirstOrDefault(g => g.name == owner);
        // Components match by the short name of their runtime type; when several match, the first
        // in Engine.Live's order wins.
        return Engine.Live<Component>().FirstOrDefault(x => x.GetType().Name == name && (owner == null || x.name == owner));
    }

    /// <summary>Reads a field or property, as the editor's inspector shows it.</summary>
    static object Get(string target)
    {
        object c = Target(target, out string type, out string member);
        if (c == null) throw new ArgumentException("no active " + type);
        // Non-public fields count too, as the inspector shows serialized private fields; static
        // members are not searched.
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = c.GetType().GetField(member, any);
        PropertyInfo p = c.GetType().GetProperty(member, any);
        // A field wins over a property of the same name.
        object v = f != null ? f.GetValue(c) : p != null ? p.GetValue(c) : throw new ArgumentException(type + " has no " + member);
        // A string is enumerable but prints whole; other collections print their items joined,
        // e.g. an int[] {1, 2} prints "1, 2".
        return v is IEnumerable list && !(v is string) ? string.Join(", ", list.Cast<object>()) : v;
    }

    /// <summary>Calls a method on what Target names, as a UI button, an animation event or another asset would; a type that is no component has its static method called.</summary>
    public static object Call(string target, string[] args, TextWriter output)
    {
        object c = Target(target, out string type, out string method);
        // A component whose object carries a non-interactable Button refuses the call, as a click
        // on that button would.
        if (c is Component k && k.GetComponent<Button>() is Button b && !b.interactable) throw new ArgumentException(target + ": its Button is not interactable");
        // With no matching component, the type is looked up by short name across all loaded
        // assemblies, skipping Component subclasses, and its method must then be static.
        Type t = c != null ? c.GetType() : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == type && !x.IsSubclassOf(typeof(Component)));
        if (t == null) throw new ArgumentException("no active " + type);
        // Overloads are told apart only by argument count, so the first method with that name and
        // count is taken; a static one is chosen exactly when no instance was found.
        MethodInfo m = t.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length && x.IsStatic == (c == null));
        if (m == null) throw new ArgumentException(type + " has no " + method + " taking " + args.Length + " arguments");
        object[] values = m.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray();
        object result = m.Invoke(c, values);
        // A returned IEnumerator is started as a coroutine on the target, so a coroutine method
        // runs over later frames; other non-void results print after "= ".
        if (result is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
        else if (m.ReturnType != typeof(void)) output.WriteLine("= " + result);
        return result;
    }

    /// <summary>Stores a PlayerPrefs value as the game's screens outside these scripts would (settings, mission board, store stock).</summary>
    static void Set(string type, string key, string value)
    {
        // int.Parse rejects "1.5" with a FormatException, which Run prints.
        if (type == "int") PlayerPrefs.SetInt(key, int.Parse(value, CultureInfo.InvariantCulture));
        else if (type == "float") PlayerPrefs.SetFloat(key, F(value));
        else if (type == "string") PlayerPrefs.SetString(key, value);
        else throw new ArgumentException("set takes int, float or string");
    }

    static object Argument(string s, Type type)
    {
        // Two quote characters give the empty string, since an empty word cannot survive the
        // split.
        if (type == typeof(string)) return s == "\"\"" ? "" : s;
        // Types other than Unity objects go through Convert.ChangeType, so "3" becomes 3 for an
        // int and "true" a bool.
        if (!typeof(Object).IsAssignableFrom(type)) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        // Unity object parameters name a game object; a component parameter receives that object's
        // component of the parameter's type.
        GameObject g = GameObject.Find(s);
        if (g == null) throw new ArgumentException("no active object " + s);
        return type == typeof(GameObject) ? g : (object)g.GetComponent(type);
    }

    /// <summary>
    /// At most two decimals with trailing zeros dropped: 1.50 prints 1.5, 2 prints 2, 0.3333 prints
    /// 0.33.
    /// </summary>
    static string P(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

    /// <summary>The scene, what OnGUI drew last frame, and each active object with what it shows, holds or last played.</summary>
    public static void Show(string filter, TextWriter output)
    {
        // The skybox is named only when one is set.
        var lines = new List<string> { "scene " + Engine.SceneName + ", time " + P(Time.time) + ", timeScale " + P(Time.timeScale) + (RenderSettings.skybox ? ", skybox " + RenderSettings.skybox.name : "") };
        foreach (Engine.GuiItem g in Engine.Gui)
        {
            // The y is flipped to bottom-up, the coordinates click takes, so a printed button
            // position can be clicked as shown.
            string at = " at (" + P(g.rect.center.x) + ", " + P(Screen.height - g.rect.center.y) + ")";
            // Empty texts and styles are left out; only buttons show a position.
            lines.Add("gui " + g.kind + (g.text == "" ? "" : " \"" + g.text + "\"") + (g.style == "" ? "" : " " + g.style) + (g.kind == "button" ? at : ""));
        }
        Camera cam = Camera.main;
        foreach (Transform t in Engine.Live<Transform>())
        {
            var parts = new List<string>();
            bool placed = false;
            foreach (Component c in t.gameObject.GetComponents<Component>())
            {
                // A Text shows only when non-empty, while a TextMesh always shows, even when
                // blank.
                if (c is Text text && text.text != "") parts.Add("text \"" + text.text + "\"");
                if (c is TextMesh mesh) parts.Add("textmesh \"" + mesh.text + "\"");
                // An Image shows when it has a sprite or is partly filled, e.g. "image fill 0.5"
                // for a half-drained bar without a sprite.
                if (c is Image image && (image.sprite || image.fillAmount < 1)) parts.Add("image" + (image.sprite ? " " + image.sprite.name : "") + " fill " + P(image.fillAmount));
                if (c is Graphic graphic && graphic.crossFadeAlpha < 1) parts.Add("faded to " + P(graphic.crossFadeAlpha));
                if (c is CanvasGroup group) parts.Add("group alpha " + P(group.alpha) + (group.interactable ? "" : " not interactable"));
                if (c is Light light) parts.Add("light " + P(light.intensity) + " " + light.color);
                if (c is Slider slider) parts.Add("slider " + P(slider.value));
                if (c is Selectable s && !s.interactable) parts.Add("not interactable");
                if (c is Behaviour behaviour && !behaviour.enabled) parts.Add(c.GetType().Name + " disabled");
                if (c is Renderer r && r.sharedMaterial && r.sharedMaterial.mainTexture) parts.Add("texture " + r.sharedMaterial.mainTexture.name);
                // plays counts how often the component played and played is the last thing it
                // played; " x3" is added when plays is 3.
                if (c.plays > 0) parts.Add(c.GetType().Name + " " + c.played + (c.plays > 1 ? " x" + c.plays : ""));
                // Only the first renderer, collider or camera adds the position, so an object with
                // both a mesh and a collider is placed once.
                if (!placed && (c is Renderer || c is Collider || c is Camera))
                {
                    placed = true;
                    Vector3 p = t.position;
                    Vector3 s2 = cam ? cam.WorldToScreenPoint(p) : Vector3.zero;
                    // The screen point is printed only with a main camera and a point in front of
                    // it (z > 0); for points behind the camera the x and y would mislead.
                    parts.Add("at " + p + (cam && s2.z > 0 ? " screen (" + P(s2.x) + ", " + P(s2.y) + ")" : ""));
                }
            }
            // Objects with nothing to show still print their path, so the hierarchy stays visible.
            lines.Add(PathOf(t) + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
        }
        foreach (string l in lines)
            if (Holds(l, filter)) output.WriteLine(l);
    }

    static bool Holds(string line, string filter) { return filter == null || line.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0; }

    /// <summary>
    /// Recurses up to the root, giving paths such as BottleCanvas/GunSelection/Gun2.
    /// </summary>
    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>Prints what the game logged since the last command, a run of the same line as one line with its count.</summary>
    static void Flush(TextWriter output)
    {
        // Equal adjacent entries collapse: A, A, A, B prints "A (x3)" then "B"; equal lines with
        // others between them print separately.
        for (int i = logged; i < Engine.Log.Count;)
        {
            int n = 1;
            while (i + n < Engine.Log.Count && Engine.Log[i + n] == Engine.Log[i]) n++;
            output.WriteLine("log: " + Engine.Log[i] + (n > 1 ? " (x" + n + ")" : ""));
            i += n;
        }
        logged = Engine.Log.Count;
    }
}
