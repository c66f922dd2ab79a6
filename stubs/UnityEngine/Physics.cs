// Stand-in for Unity's physics and cameras: box colliders checked for overlap each fixed step
// (OnTriggerEnter, OnCollisionEnter/Stay/Exit), Physics.Raycast against the boxes, and pinhole cameras.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int nextId;
        [NonSerialized] internal int id = ++nextId;

        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The axis-aligned box around the scaled and rotated box.</summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 h = Vector3.Scale(size * 0.5f, transform.lossyScale);
            Quaternion r = transform.rotation;
            Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
            Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            min = c - e;
            max = c + e;
        }
    }

    public class Rigidbody : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest enabled, active box the ray enters (triggers included, as Unity's default).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Engine.Colliders)
            {
                if (!Active(c)) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                if (Slab(ray, min, max, out float t) && t < best)
                {
                    best = t;
                    Rigidbody rb = c.attachedRigidbody;
                    hitInfo.transform = rb != null ? rb.transform : c.transform;
                }
            }
            return best < float.MaxValue;
        }

        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float t)
        {
            float t0 = 0, t1 = float.MaxValue;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float a = (min[i] - o) / d, b = (max[i] - o) / d;
                if (a > b) { float s = a; a = b; b = s; }
                t0 = Mathf.Max(t0, a);
                t1 = Mathf.Min(t1, b);
                if (t0 > t1) return false;
            }
            t = t0;
            return true;
        }

        static bool Active(Collider c)
        {
            return c.enabled && !c.destroyed && c.go.activeInHierarchy;
        }

        /// <summary>One fixed step: every overlapping pair where one side has a Rigidbody gets its callbacks.</summary>
        internal static void Simulate()
        {
            List<Collider> live = Engine.Colliders.FindAll(Active);
            int n = live.Count;
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            Rigidbody[] rb = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                live[i].Bounds(out min[i], out max[i]);
                rb[i] = live[i].attachedRigidbody;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Action> calls = new List<Action>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if (rb[i] == null && rb[j] == null) continue;
                    if (rb[i] != null && rb[i] == rb[j]) continue;
                    if (!Overlap(min[i], max[i], min[j], max[j])) continue;
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = rb[i], rbb = rb[j];
                    var key = a.id < b.id ? (a, b) : (b, a);
                    now.Add(key);
                    bool enter = !contacts.Contains(key);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (enter) calls.Add(() => { Dispatch(a, ra, "OnTriggerEnter", b); Dispatch(b, rbb, "OnTriggerEnter", a); });
                    }
                    else
                    {
                        string msg = enter ? "OnCollisionEnter" : "OnCollisionStay";
                        calls.Add(() => { Dispatch(a, ra, msg, Hit(b, rbb)); Dispatch(b, rbb, msg, Hit(a, ra)); });
                    }
                }
            }
            foreach (var key in contacts)
            {
                if (now.Contains(key) || key.Item1.isTrigger || key.Item2.isTrigger) continue;
                if (!Active(key.Item1) || !Active(key.Item2)) continue;
                Collider a = key.Item1, b = key.Item2;
                Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                calls.Add(() => { Dispatch(a, ra, "OnCollisionExit", Hit(b, rbb)); Dispatch(b, rbb, "OnCollisionExit", Hit(a, ra)); });
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (Action call in calls) call();
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static Collision Hit(Collider other, Rigidbody body)
        {
            return new Collision { gameObject = body != null ? body.gameObject : other.gameObject };
        }

        /// <summary>Sends the message to the scripts on the collider's object and on its Rigidbody's object.</summary>
        static void Dispatch(Collider self, Rigidbody body, string message, object arg)
        {
            Dispatch(self.gameObject, message, arg);
            if (body != null && body.gameObject != self.gameObject) Dispatch(body.gameObject, message, arg);
        }

        static void Dispatch(GameObject g, string message, object arg)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || !mb.awoken || mb.destroyed || !g.activeInHierarchy) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 1);
                if (m != null) Engine.Call(() => m.Invoke(mb, new[] { arg }));
            }
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;

        /// <summary>A pinhole ray through the pixel, from the vertical field of view and the screen size.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            Vector3 dir = new Vector3((2 * pos.x / Screen.width - 1) * tan * aspect, (2 * pos.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * dir);
        }

        /// <summary>The pixel a world point falls on (z is the distance along the view); the inverse of ScreenPointToRay.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((v.x / (v.z * tan * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * tan) + 1) / 2 * Screen.height, v.z);
        }
    }
}
