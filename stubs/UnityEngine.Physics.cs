// Stand-in for the Unity engine's camera and physics (UnityEngine): a perspective camera looking
// along +z, box colliders as world bounds, rigidbodies moved by their velocity each frame (no
// gravity), raycasts against collider bounds, and OnTriggerEnter / OnCollisionEnter when two
// bounds first overlap. Unity's physics engine can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStub;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

        float HalfHeight(float depth) { return depth * (float)Math.Tan(fieldOfView * Math.PI / 360); }

        /// <summary>The world point at p.z units in front of the camera under the screen point (p.x, p.y).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = HalfHeight(p.z);
            float w = h * Screen.width / Screen.height;
            return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float h = HalfHeight(d.z);
            float w = h * Screen.width / Screen.height;
            return new Vector3((d.x / w + 1) / 2 * Screen.width, (d.y / h + 1) / 2 * Screen.height, d.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }
        public bool Intersects(Bounds o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box follows only its own position and localScale: its rotation and any parent's
        /// scale are ignored, and center is not scaled. Unity scales center and size by the world
        /// scale and rotates the box.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.localScale)); } }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public bool isKinematic;
        public bool freezeRotation;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
        }

        /// <summary>Kept as spin only: the stand-in turns nothing.</summary>
        public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) / mass * Time.deltaTime; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform { get { return collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void Reset() { touching.Clear(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity);
        }

        /// <summary>The nearest enabled collider whose bounds the ray enters; one that holds the origin is skipped, as in Unity.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Engine.Live<Collider>())
            {
                if (!c.enabled || !Enter(ray, c.bounds, out float t) || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t };
            }
            return hitInfo.collider != null;
        }

        static bool Enter(Ray ray, Bounds b, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) near = float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && near > 0;
        }

        /// <summary>Moves the rigidbodies, then tells both sides of each pair of bounds that began to overlap this frame (one side needs a rigidbody).</summary>
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
                if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
            List<Collider> all = Engine.Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
                    if (a.gameObject == b.gameObject || (ra == null && rb == null) || !a.bounds.Intersects(b.bounds)) continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair) || !a || !b) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter", b, false);
                        Engine.Send(b.gameObject, "OnTriggerEnter", a, false);
                        continue;
                    }
                    // The hit is only reported. Neither body is pushed apart, stopped or bounced,
                    // so both keep their velocities and pass through each other, unlike in Unity's
                    // solver.
                    Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb }, false);
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va }, false);
                }
            // A pair that stops overlapping is simply dropped from the set, and nothing is sent
            // while a pair keeps touching. Unity would also send OnTriggerStay and OnTriggerExit,
            // or OnCollisionStay and OnCollisionExit.
            touching = now;
        }
    }
}
