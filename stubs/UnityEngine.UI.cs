// Stand-in for the Unity engine's UI, navigation and event-system parts (UnityEngine.UI,
// CanvasGroup, UnityEngine.AI, UnityEngine.EventSystems): plain holders of their values; the
// NavMeshAgent walks straight toward its destination each frame (there is no baked NavMesh).

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>The alpha the last CrossFadeAlpha faded toward, applied at once.</summary>
        public float crossFadeAlpha { get; private set; } = 1;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath, stopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        public void Resume() { stopped = false; }
        public void Stop() { stopped = true; }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }
        public Vector3 desiredVelocity { get { return hasPath && !stopped ? (destination - transform.position).normalized * speed : Vector3.zero; } }

        internal override void Tick()
        {
            if (enabled && hasPath && !stopped)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
