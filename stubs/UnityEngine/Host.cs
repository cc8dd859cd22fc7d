// Stand-in for the Unity engine: the host's side of it, the frame loop with its messages,
// 2D overlaps, timers, destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, float due, object work)> timers = new List<(MonoBehaviour, float, object)>();
        internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string sceneName = "";
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static bool inFrame;

        // An object made outside the scene: it gets no messages and is never found.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        // One frame of the given length in seconds.
        public static void Frame(float seconds)
        {
            inFrame = true;
            Input.NextFrame();
            Time.Advance(seconds);
            // Of the per-frame messages, only Start, Update and LateUpdate are sent here; unlike
            // Unity, Awake, OnEnable, FixedUpdate and OnDestroy are never sent.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.deltaTime > 0) Physics();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(t);
                if (t.owner.Destroyed) continue;
                if (t.work is string method) Send(t.owner, method);
                else Step(t.owner, (IEnumerator)t.work);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (d.obj is GameObject g)
                {
                    // Only GameObjects are removed; unlike Unity, destroying a component on its
                    // own leaves it in place.
                    g.destroyed = true;
                    scene.Remove(g);
                }
            }
            inFrame = false;
            if (pendingScene != null) LoadScene(pendingScene);
        }

        internal static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            pendingScene = null;
            foreach (GameObject g in scene) g.destroyed = true;
            scene.Clear();
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            sceneName = name;
            if (builders.TryGetValue(name, out Action build)) build();
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // Calls a message on a behaviour if it has it, private ones included; an exception is
        // written to stderr and the frame goes on.
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            if (!b.gameObject.activeSelf) return;
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        // Runs a coroutine up to its next yield and waits for it.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    timers.Add((owner, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), routine));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        /// <summary>
        /// Unlike Unity, bodies move once a frame by velocity times deltaTime rather than on a
        /// fixed step, contacts need no Rigidbody2D, solid colliders are never pushed apart, and no
        /// Exit message is ever sent.
        /// </summary>
        static void Physics()
        {
            List<GameObject> live = scene.Where(g => g.activeSelf).ToList();
            foreach (Rigidbody2D body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;

            List<Collider2D> colliders = live.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !a.gameObject.activeSelf || !b.gameObject.activeSelf || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    string kind = trigger ? "OnTrigger" : "OnCollision";
                    foreach (string message in touching.Contains((a, b)) ? new[] { "Stay2D" } : new[] { "Enter2D", "Stay2D" })
                    {
                        Contact(a.gameObject, kind + message, trigger ? b : new Collision2D(b.gameObject));
                        Contact(b.gameObject, kind + message, trigger ? a : new Collision2D(a.gameObject));
                    }
                }
            touching = now;
        }

        static void Contact(GameObject target, string message, object other)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message, other);
        }

        /// <summary>
        /// Unlike Unity, only centres, sizes and radii count; rotation, scale and collider offsets
        /// are ignored.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 d = b.transform.position - a.transform.position;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return d.x * d.x + d.y * d.y < (ca.radius + cb.radius) * (ca.radius + cb.radius);
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
                return Math.Abs(d.x) < (ba.size.x + bb.size.x) / 2 && Math.Abs(d.y) < (ba.size.y + bb.size.y) / 2;
            BoxCollider2D box = a as BoxCollider2D ?? (BoxCollider2D)b;
            float radius = (a as CircleCollider2D ?? (CircleCollider2D)b).radius;
            float ex = Math.Max(Math.Abs(d.x) - box.size.x / 2, 0), ey = Math.Max(Math.Abs(d.y) - box.size.y / 2, 0);
            return ex * ex + ey * ey < radius * radius;
        }
    }
}
