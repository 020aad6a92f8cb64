// Stands in for the Unity engine: the frame loop that the host runs, with time, coroutines, physics messages and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int sceneToLoad = -1;

        // The scenes in build order, each with the code that builds its objects.
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();

        // Runs one frame of the given length in seconds.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            GUI.drawn.Clear();
            // Only Start is sent on first activation. Awake, OnEnable and OnDisable are never
            // sent, unlike Unity, which calls Awake and OnEnable when a script is created or
            // enabled.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // Contacts are checked once per frame, with no FixedUpdate, unlike Unity, which steps
            // physics at a fixed interval, so a long frame there may run several steps.
            Physics();
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToArray()) c.Step();
            coroutines.RemoveAll(c => c.done);
            // Each started, enabled script gets OnWillRenderObject once per enabled camera, unlike
            // Unity, which sends it only to objects with a visible renderer.
            foreach (Camera camera in Components<Camera>().Where(c => c.enabled))
            {
                Camera.current = camera;
                SendAll("OnWillRenderObject");
            }
            Camera.current = null;
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.isActiveAndEnabled))
            {
                GUI.angle = 0;
                Send(b, "OnGUI");
            }
            foreach (Object o in doomed.Where(d => d.Value <= Time.time).Select(d => d.Key).ToArray())
            {
                doomed.Remove(o);
                Remove(o);
            }
            if (sceneToLoad >= 0) LoadScene(sceneToLoad);
        }

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene.
        public static void LoadScene(int index)
        {
            sceneToLoad = -1;
            foreach (GameObject o in objects.Where(o => !o.keep && o.transform.parent == null).ToArray()) Remove(o);
            Application.loadedLevel = index;
            scenes[index].build();
        }

        // Destroys every object and forgets what was pending, for a fresh start.
        public static void Clear()
        {
            foreach (GameObject o in objects.ToArray()) Remove(o);
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            sceneToLoad = -1;
            Time.timeScale = 1;
        }

        internal static void Load(int index) => sceneToLoad = index;

        internal static void Destroy(Object obj, float t) => doomed[obj] = doomed.TryGetValue(obj, out float at) ? Math.Min(at, Time.time + t) : Time.time + t;

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
            foreach (Component component in g.components) component.destroyed = true;
            foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines) c.done |= c.owner == owner;
        }

        static MonoBehaviour[] Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        internal static T[] Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.isActiveAndEnabled) Send(b, message);
            }
        }

        // Calls the script's method of that name, public or private, as Unity does.
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        // Each pair of colliders on active objects: Enter when they start touching, Stay while they
        // touch, Exit when they stop.
        static void Physics()
        {
            Collider[] all = Components<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    if (all[i].gameObject == all[j].gameObject || !all[i].Touches(all[j])) continue;
                    now.Add((all[i], all[j]));
                    Contact(all[i], all[j], touching.Contains((all[i], all[j])) ? "Stay" : "Enter");
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToArray())
            {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Contact(a, b, "Exit");
            }
            touching = now;
        }

        static void Contact(Collider a, Collider b, string phase)
        {
            // Messages go out for any touching pair, even two colliders without a Rigidbody,
            // unlike Unity, which needs a Rigidbody on one side.
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (trigger) Send(m, "OnTrigger" + phase, other);
                    else Send(m, "OnCollision" + phase, new Collision(other.gameObject));
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Goes on while its behaviour is disabled; stops when its GameObject is deactivated or destroyed.
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (!owner.gameObject.activeInHierarchy) done = true;
            if (done || Time.time < resumeAt) return;
            done = !routine.MoveNext();
            // Any yielded value other than WaitForSeconds resumes on the next frame, unlike Unity,
            // where yielding a Coroutine or an IEnumerator waits until it finishes.
            resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        // Loads at the end of the frame.
        public static void LoadLevelAsync(int index) => Engine.Load(index);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName) => Engine.Load(Engine.scenes.FindIndex(s => s.name == sceneName));
    }
}
