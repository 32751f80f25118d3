/*
 * Stand-in for the Unity engine (not the real one): the frame loop that calls the scripts' own
 * methods by name (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnTriggerEnter/Exit),
 * coroutines, deferred Destroy, scene loading, Time, Debug and Application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static List<GameObject> building;
        internal static readonly List<Action> scenes = new List<Action>();
        internal static readonly List<string> sceneNames = new List<string>();
        internal static int activeScene = -1, loadScene = -1;
        internal static AsyncOperation pending;
        internal static double time;
        static readonly List<(GameObject go, double at)> destroys = new List<(GameObject, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Every active object of the running scenes, parents before their children.</summary>
        public static IEnumerable<GameObject> Objects { get { return live.Where(g => g.activeInHierarchy).ToList(); } }

        /// <summary>Adds a scene at the next build index; build makes its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            scenes.Add(build);
        }

        /// <summary>One frame: a scene load asked for, triggers, Start, Update, coroutines, then destroys.</summary>
        public static void Frame(float deltaTime)
        {
            if (loadScene >= 0) Load();
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Triggers();
            var active = Objects.SelectMany(g => g.components).ToList();
            foreach (var c in active.Where(c => !c.started && Running(c)))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (var c in active.Where(Running)) Call(c, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.at > time) continue;
                routines.Remove(r);
                if (Running(r.owner)) Step(r.owner, r.routine);
            }
            foreach (var d in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(d);
                Kill(d.go);
            }
            if (pending != null && pending.allowSceneActivation)
            {
                loadScene = pending.index;
                pending = null;
            }
        }

        static bool Running(Component c) { return c.gameObject.live && c.gameObject.activeInHierarchy; }

        static void Load()
        {
            int index = loadScene;
            loadScene = -1;
            foreach (var g in live.Where(g => g.transform.parent == null && !g.persistent).ToList()) Kill(g);
            building = new List<GameObject>();
            scenes[index]();
            activeScene = index;
            var built = building;
            building = null;
            foreach (var g in built.Where(g => g.transform.parent == null)) Enter(g);
        }

        internal static void Created(GameObject go)
        {
            // Made while a scene is built, it belongs to that scene; made elsewhere, it is an asset.
            if (building != null) building.Add(go);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));
        }

        internal static void Enter(GameObject go)
        {
            foreach (var g in Tree(go))
            {
                g.live = true;
                live.Add(g);
            }
            Wake(go);
        }

        internal static void Wake(GameObject go)
        {
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList())
            {
                foreach (var c in g.components.ToList())
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Call(c, "Awake");
                    }
                    Call(c, "OnEnable");
                }
            }
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var g in Tree(go).Where(g => g.activeInHierarchy).ToList()) Send(g, "OnDisable");
        }

        internal static void Destroy(GameObject go, float t)
        {
            destroys.Add((go, time + t));
        }

        static void Kill(GameObject go)
        {
            if (!go.live) return;
            Sleep(go);
            foreach (var g in Tree(go).ToList())
            {
                g.live = false;
                live.Remove(g);
                foreach (var c in g.components.Where(c => c.awoken)) Call(c, "OnDestroy");
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (var c in go.components.ToList()) Call(c, message, args);
        }

        static void Call(Component c, string message, params object[] args)
        {
            var method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
        }

        /// <summary>Runs the coroutine to its next yield and keeps it until that wait is over.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            routines.Add((owner, routine, time + (wait != null ? wait.seconds : 1e-6)));
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return Objects.SelectMany(g => g.components.OfType<Collider>());
        }

        static void Triggers()
        {
            var colliders = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(touching))
            {
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1.gameObject.live && p.Item2.gameObject.live))
            {
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A plain field that Engine.Frame sets each frame; in Unity, deltaTime is read-only.
        /// </summary>
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Prints the two end points instead of drawing a line in the Scene view as Unity does, and
        /// ignores the colour.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { Console.WriteLine("line " + start + " -> " + end); }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting, which ends Example's input loop; Unity's Quit also shuts the
        /// player down.
        /// </summary>
        public static void Quit() { if (quitting != null) quitting(); }
    }

    public class AsyncOperation
    {
        internal int index;
        public bool allowSceneActivation = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
