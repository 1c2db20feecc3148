// Helpers the examples' scene builders share: game objects with components, UI pieces, and blank
// placeholder art (textures, sprites, clips, materials, GUI styles) named for what they stand for.
using UnityEngine;
using UnityEngine.UI;
using UnityStub;

/// <summary>
/// Every helper returns what it made, so calls chain, e.g. Go(name).At(x, y, z).Box(...).
/// </summary>
public static class SceneKit
{
    public static GameObject Go(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        // worldPositionStays false keeps the local position, so a new child starts at its parent's
        // origin.
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }

    public static GameObject At(this GameObject g, float x, float y, float z)
    {
        // Sets the world position, so for a child the numbers are not relative to its parent.
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    public static T Add<T>(this GameObject g) where T : Component { return g.AddComponent<T>(); }

    /// <summary>A prefab with a mesh renderer, never run itself.</summary>
    public static GameObject Prop(string name) { return Engine.Prefab(Mesh(Go(name))); }

    public static GameObject Mesh(GameObject g)
    {
        // Each mesh gets its own material, named after its object.
        g.Add<MeshRenderer>().sharedMaterial = Material(g.name);
        return g;
    }

    public static BoxCollider Box(this GameObject g, float x, float y, float z, bool trigger)
    {
        var box = g.Add<BoxCollider>();
        box.size = new Vector3(x, y, z);
        // trigger true gives a volume that reports overlaps; false gives a solid collider that
        // things hit.
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The show command prints textures, sprites and materials by these names.
    /// </summary>
    public static Texture2D Texture(string name) { return new Texture2D(2, 2) { name = name }; }
    public static Sprite Sprite(string name) { return new Sprite { name = name }; }
    public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    public static Material Material(string name) { return new Material { name = name }; }
    public static GUIStyle Style(string name) { return new GUIStyle { name = name }; }

    public static GameObject Ui(string name, GameObject parent = null)
    {
        // UI pieces get a RectTransform at creation, as Unity's UI components expect.
        var g = new GameObject(name, typeof(RectTransform));
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var t = Ui(name, parent).Add<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent) { return Ui(name, parent).Add<Image>(); }

    public static Button Button(string name, GameObject parent)
    {
        GameObject g = Ui(name, parent);
        // The Image is the button's graphic, as on a button made from Unity's menu.
        g.Add<Image>();
        return g.Add<Button>();
    }

    public static GameObject Panel(string name, GameObject parent)
    {
        GameObject g = Ui(name, parent);
        // The CanvasGroup lets a panel be faded or made non-interactable as a whole; show prints
        // its alpha.
        g.Add<CanvasGroup>();
        return g;
    }
}
