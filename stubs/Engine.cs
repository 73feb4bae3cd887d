// A plain stand-in for the Unity engine: the scene, the frame loop, a plain 2D physics and the
// lines that stand for what would be shown or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The time that one frame, and its one physics step, stand for.
        /// </summary>
        public const float step = 0.02f;
        const float gravity = -9.81f, skin = 0.001f;

        /// <summary>
        /// The build settings: one builder a scene, by build index.
        /// </summary>
        public static readonly List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static Scene scene;
        internal static int? pendingScene;
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public MethodInfo method;
            public float rate;
            public double due;

            /// <summary>
            /// Runs the routine once; false when it has ended.
            /// </summary>
            public bool Step()
            {
                if (method != null)
                {
                    Call(owner, method);
                    due += rate;
                    return true;
                }
                if (!steps.MoveNext())
                {
                    return false;
                }
                due = Time.now + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
                return true;
            }
        }

        /// <summary>
        /// What the engine would show or play, as a line.
        /// </summary>
        public static void Show(string line) => Console.WriteLine(line);

        /// <summary>
        /// Starts the game afresh at a build index.
        /// </summary>
        public static void Start(int buildIndex)
        {
            Time.now = 0;
            Time.timeScale = 1;
            AudioListener.pause = quit = false;
            Input.Hold();
            Input.EndFrame();
            Load(buildIndex);
        }

        static void Load(int buildIndex)
        {
            objects.Clear();
            destroyed.Clear();
            routines.Clear();
            contacts.Clear();
            pendingScene = null;
            scene = new Scene { buildIndex = buildIndex, name = buildList[buildIndex].name };
            Show($"scene {scene.name} loaded");
            buildList[buildIndex].build();
        }

        public static IEnumerable<T> Find<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>
        /// Keeps an object and its children out of the scene, to be cloned by Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.RemoveAll(o => IsIn(o, go));
            return go;
        }

        static bool IsIn(GameObject o, GameObject root) => o == root || o.transform.parent != null && IsIn(o.transform.parent.gameObject, root);

        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics(Time.deltaTime);
            }
            Send("Update");
            Send("LateUpdate");
            foreach (Routine r in routines.ToList())
            {
                if (Time.now >= r.due - 1e-6 && !r.Step())
                {
                    routines.Remove(r);
                }
            }
            foreach (GameObject go in destroyed)
            {
                objects.RemoveAll(o => IsIn(o, go));
                routines.RemoveAll(r => IsIn(r.owner.gameObject, go));
            }
            destroyed.Clear();
            Input.EndFrame();
            if (pendingScene is int next)
            {
                Load(next);
            }
        }

        /// <summary>
        /// Calls a message method found by name, private ones too, on every behaviour of the
        /// active objects; each behaviour gets Start first, once.
        /// </summary>
        static void Send(string message)
        {
            foreach (MonoBehaviour b in Find<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Find<MonoBehaviour>())
            {
                Call(b, message);
            }
        }

        static void Send(GameObject go, string message, object argument)
        {
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(b, message, argument);
                }
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] arguments) =>
            Call(b, b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), arguments);

        static void Call(MonoBehaviour b, MethodInfo method, params object[] arguments)
        {
            try
            {
                method?.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs an exception in a script and goes on with the frame.
                Console.Error.WriteLine($"{b.gameObject.name}.{method.Name}: {e.InnerException}");
            }
        }

        /// <summary>
        /// Moves each body by its velocity, pushes it out of solid colliders that have no body,
        /// then tells both objects of each pair of colliders that began to touch.
        /// </summary>
        static void Physics(float dt)
        {
            List<Collider2D> colliders = Find<Collider2D>().ToList();
            foreach (Rigidbody2D rb in Find<Rigidbody2D>())
            {
                Vector2 v = rb.velocity;
                v.y += gravity * rb.gravityScale * dt;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                {
                    v.x = 0;
                }
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
                {
                    v.y = 0;
                }
                rb.transform.position += v * dt;
                Collider2D own = rb.GetComponent<Collider2D>();
                foreach (Collider2D wall in colliders.Where(c => own != null && !own.isTrigger && !c.isTrigger && c.GetComponent<Rigidbody2D>() == null))
                {
                    Vector3 d = rb.transform.position - wall.transform.position;
                    float ox = (own.size.x + wall.size.x) / 2 - Math.Abs(d.x), oy = (own.size.y + wall.size.y) / 2 - Math.Abs(d.y);
                    if (ox > skin && oy > skin)
                    {
                        if (ox < oy)
                        {
                            rb.transform.position += new Vector3(Math.Sign(d.x) * ox, 0, 0);
                            v.x = 0;
                        }
                        else
                        {
                            rb.transform.position += new Vector3(0, Math.Sign(d.y) * oy, 0);
                            v.y = 0;
                        }
                    }
                }
                rb.velocity = v;
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && Math.Abs(d.x) <= (a.size.x + b.size.x) / 2 + skin && Math.Abs(d.y) <= (a.size.y + b.size.y) / 2 + skin)
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
            contacts = touching;
        }
    }
}
