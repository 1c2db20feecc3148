// Stand-in for the Unity engine's rendering, sound and animation parts (UnityEngine): plain holders
// of their values, with each play or stop recorded on the component. Nothing is drawn or heard;
// Unity's renderer and audio can't be had here.
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material shared;
        bool own;

        public Material sharedMaterial { get { return shared; } set { shared = value; } }

        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!own) shared = shared == null ? new Material() : new Material(shared);
                own = true;
                return shared;
            }
            set
            {
                shared = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Record("PlayOneShot " + (clip ? clip.name : "null")); }
        public void Play() { Record("Play"); }
        public void Stop() { Record("Stop"); }
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) { Record("Play " + animation); }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public void SetTrigger(string name) { Record("SetTrigger " + name); }
        public void Play(string stateName) { Record("Play " + stateName); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; Record("Play"); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; Record("Stop"); }
    }
}
