// A plain stand-in for the Unity engine, not the engine: the frame loop, triggers, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> events = new List<string>();
        public static bool quit;
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public int frame;
            public float until;
            public bool done;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++)
                Step();
        }

        // One frame: a scene load asked for in the frame before, Start, physics and triggers, Update, InvokeRepeating,
        // coroutines, then destroys.
        public static void Step()
        {
            SceneManagement.SceneManager.LoadPending();
            frame++;
            Time.Advance();
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Physics();
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            foreach (var i in invocations.ToList())
                for (; Time.time >= i.next; i.next += i.rate)
                    Call(i.owner, i.method);
            // Unity stops a behaviour's coroutines when its GameObject is deactivated; here they
            // go on running until they finish or are stopped.
            foreach (var r in coroutines.ToList())
                if (!r.done && frame >= r.frame && Time.time >= r.until)
                    Resume(r);
            coroutines.RemoveAll(r => r.done);
            foreach (var gone in destroyed.ToList())
                Remove(gone);
            destroyed.Clear();
            Input.EndFrame();
        }

        internal static List<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            touching.Clear();
        }

        // Scripts' messages are found by name, private or not, as Unity does.
        internal static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var routine = new Routine { owner = owner, body = body, name = name };
            coroutines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
                r.done = true;
            r.frame = frame + 1;
            // Any yielded value other than WaitForSeconds waits one frame here, including a nested
            // IEnumerator, which Unity would run to its end first.
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static void Remove(GameObject gone)
        {
            foreach (var o in objects.ToList())
                if (o.transform.parent?.gameObject == gone)
                    Remove(o);
            objects.Remove(gone);
            coroutines.RemoveAll(r => r.owner.gameObject == gone);
            invocations.RemoveAll(i => i.owner.gameObject == gone);
        }

        // Bodies move by their velocity; colliders that start to overlap, one of them with a body, get OnTriggerEnter2D.
        static void Physics()
        {
            foreach (var body in Live<Rigidbody2D>())
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            var colliders = Live<Collider2D>();
            var moves = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Unlike Unity, no collider needs to be a trigger for OnTriggerEnter2D here,
                    // and a pair that stops overlapping gets no OnTriggerExit2D.
                    if (!(moves[i] || moves[j]) || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(m, "OnTriggerEnter2D", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Scenes are registered by the host with a builder that makes their objects.
    public static class SceneManager
    {
        static readonly List<(Scene scene, Action build)> scenes = new List<(Scene, Action)>();
        static Scene active, pending;
        static bool loading;

        public static void AddScene(string name, int buildIndex, Action build) =>
            scenes.Add((new Scene { name = name, buildIndex = buildIndex }, build));

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Load(scenes.FindIndex(s => s.scene.name == sceneName), sceneName);
        /// <summary>
        /// The mode is ignored: an Additive load still clears the current objects here, whereas
        /// Unity keeps them.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) =>
            Load(scenes.FindIndex(s => s.scene.buildIndex == sceneBuildIndex), sceneBuildIndex.ToString());

        static void Load(int index, string asked)
        {
            if (index < 0)
            {
                Console.Error.WriteLine("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = scenes[index].scene;
            loading = true;
        }

        // After the frame that asked for it the scene's objects are replaced; static fields keep their values.
        internal static void LoadPending()
        {
            if (!loading)
                return;
            loading = false;
            active = pending;
            Engine.Clear();
            scenes.Find(s => s.scene.buildIndex == active.buildIndex).build();
        }
    }
}
