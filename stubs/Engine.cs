// Stand-in for the Unity engine's player loop and scene loading (UnityEngine.Engine is the stand-in's
// own, for the host: example/ and tests run frames with it). One frame, fixed step 0.02 s: pending
// Starts, FixedUpdate, agents move, triggers, Update, coroutines, due Destroys, a pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        const double Epsilon = 1e-6;

        /// <summary>Host only: the objects of the running scene, in creation order.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, double> destroys = new Dictionary<GameObject, double>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static int frame;
        internal static double clock; // game time, kept exact over long runs
        static bool building;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Host only: runs frames for that many seconds.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Input.NextFrame();
            clock += 0.02 * Time.timeScale;
            Each<MonoBehaviour>(m => { if (!m.started) { m.started = true; Send(m, "Start"); } });
            Each<MonoBehaviour>(m => { if (m.started) Send(m, "FixedUpdate"); });
            Each<NavMeshAgent>(agent => agent.Advance());
            Triggers();
            Each<MonoBehaviour>(m => { if (m.started) Send(m, "Update"); });
            Each<MonoBehaviour>(m =>
            {
                foreach (var routine in m.routines.ToList())
                    if (routine.frame < frame && clock >= routine.resumeAt - Epsilon && m.routines.Contains(routine)
                        && m.gameObject.activeInHierarchy && !Try(routine.Step))
                        m.routines.Remove(routine);
            });
            foreach (var due in destroys.Where(d => clock >= d.Value - Epsilon).ToList())
            {
                destroys.Remove(due.Key);
                due.Key.transform.parent = null;
                Kill(due.Key);
            }
            if (pendingScene != null) Load();
        }

        static void Load()
        {
            Action build = scenes[pendingScene];
            Console.WriteLine("[scene] " + pendingScene);
            pendingScene = null;
            foreach (var obj in Objects.ToList()) Kill(obj);
            destroys.Clear();
            touching.Clear();
            CrossPlatformInputManager.axes.Clear();
            building = true;
            build();
            building = false;
            foreach (var obj in Objects.ToList())
                if (obj.activeInHierarchy) foreach (var component in obj.components.ToList()) Enable(component);
        }

        static void Kill(GameObject obj)
        {
            obj.destroyed = true;
            Objects.Remove(obj);
            foreach (var component in obj.components) component.destroyed = true;
            foreach (var child in obj.transform.children) Kill(child.gameObject);
        }

        /// <summary>Awake once, at first activation, then OnEnable; both wait while a scene is built.</summary>
        internal static void Enable(Component component)
        {
            if (building || !(component is MonoBehaviour behaviour)) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        internal static void Activate(GameObject obj, bool active)
        {
            if (building) return;
            foreach (var component in obj.components.ToList())
            {
                if (active) Enable(component);
                else if (component is MonoBehaviour behaviour)
                {
                    behaviour.routines.Clear();
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (var child in obj.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        static void Each<T>(Action<T> action) where T : Component
        {
            var live = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
            foreach (var component in live)
                if (component.gameObject.activeInHierarchy && !component.destroyed) action(component);
        }

        /// <summary>Two active colliders that start to overlap on the ground plane send
        /// OnTriggerEnter to both objects; when they part, OnTriggerExit.</summary>
        static void Triggers()
        {
            var colliders = new List<Collider>();
            Each<Collider>(colliders.Add);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 apart = colliders[i].transform.position - colliders[j].transform.position;
                    apart.y = 0;
                    if (apart.magnitude < colliders[i].radius + colliders[j].radius) now.Add((colliders[i], colliders[j]));
                }
            foreach (var (a, b) in now.Except(touching)) Tell(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Except(now)) Tell(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (var (to, other) in new[] { (a, b), (b, a) })
                foreach (var behaviour in to.gameObject.GetComponents<MonoBehaviour>())
                    if (to && to.gameObject.activeInHierarchy) Send(behaviour, message, other);
        }

        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Try(() => { method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null); return true; });
        }

        /// <summary>An exception in a script is printed, as the engine's console does, and the
        /// frame goes on.</summary>
        static bool Try(Func<bool> action)
        {
            try { return action(); }
            catch (Exception e) { Console.WriteLine("[exception] " + e); return false; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host only: the builder that makes the scene of that name.</summary>
        public static void Register(string name, Action build) => Engine.scenes[name] = build;

        /// <summary>At the end of the frame, the running scene is destroyed and this one built.</summary>
        public static void LoadScene(string name)
        {
            if (Engine.scenes.ContainsKey(name)) Engine.pendingScene = name;
            else Console.WriteLine($"[error] scene {name} is not registered");
        }
    }
}
