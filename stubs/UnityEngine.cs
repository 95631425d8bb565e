// Stand-in for the Unity engine's UnityEngine namespace: a plain replacement written from what the
// game's scripts call, so that they build and run without the engine. Objects, components, the
// transform and its math, and what a device would do (audio, vibration: printed lines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>Copies the object with its children and components; references that point
        /// inside the copied tree point into the copy. The copy is returned active.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            foreach (var component in map.Values.OfType<Component>())
                for (Type t = component.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        field.SetValue(component, Remap(field.GetValue(component), map));
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The copy always comes out active in this stub; in Unity a copy of an inactive object
            // stays inactive.
            copy.SetActive(true);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            // The copy's root is switched on last, once the copy is whole, so its scripts wake then.
            copy.activeSelf = original.activeSelf && parent != null;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                // Every field is copied here, private ones included; Unity's Instantiate copies
                // only serialized fields and leaves the rest at their initial values.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                    behaviour.routines = new List<Routine>();
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out var copy) ? copy : obj;
            if (!(value is Object[] array)) return value;
            var copied = (Object[])array.Clone();
            for (int i = 0; i < copied.Length; i++) copied[i] = (Object)Remap(copied[i], map);
            return copied;
        }

        /// <summary>Removes the object and its children t seconds of game time from now, at the
        /// end of a frame.</summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            // Only GameObjects can be passed in this stub, while Unity's Destroy also removes a
            // single component or asset.
            double due = Engine.clock + t;
            Engine.destroys[obj] = Engine.destroys.TryGetValue(obj, out double earlier) ? Math.Min(earlier, due) : due;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Activate(this, value);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// This stub searches inactive objects too, unlike Unity, whose GetComponentInChildren by
        /// default finds only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Engine.Enable(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();

        /// <summary>Runs the routine up to its first yield now; the rest runs in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity's StartCoroutine returns a Coroutine and refuses to start on an inactive
            // object; this stub returns nothing and starts the routine regardless.
            var started = new Routine { steps = routine };
            if (started.Step()) routines.Add(started);
        }
    }

    class Routine
    {
        public IEnumerator steps;
        public double resumeAt;
        public int frame;

        public bool Step()
        {
            if (!steps.MoveNext()) return false;
            resumeAt = Engine.clock + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
            frame = Engine.frame;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Cross(u, v);
            return v + q.w * t + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        /// <summary>Degrees, applied about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float s = MathF.Sin(degrees * MathF.PI / 360);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
        }

        /// <summary>Faces forward with the world's up kept up.</summary>
        public static Quaternion LookRotation(Vector3 forward) => Euler(
            -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180 / MathF.PI,
            MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI, 0);
    }

    public static class Mathf
    {
        public static float Ceil(float f) => MathF.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// The maximum is never returned in this stub, unlike Unity's float Range, which includes
        /// both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time => (float)Engine.clock;
        /// <summary>
        /// Each frame lasts exactly Engine.Step times timeScale here; in Unity deltaTime follows
        /// the real length of the frame.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibrate]");
    }

    /// <summary>Held in memory; Save writes them to PlayerPrefs.txt in the working directory, read
    /// at first use.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void DeleteAll() => Prefs.Clear();
        public static void Save() => System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static HashSet<KeyCode> released = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>True in the frame after the host released the key.</summary>
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>Host only: the player lets go of a key.</summary>
        public static void ReleaseKey(KeyCode key) => released.Add(key);

        internal static void NextFrame()
        {
            up = released;
            released = new HashSet<KeyCode>();
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Collider : Component
    {
        /// <summary>Stand-in shape: a vertical cylinder of this radius on the ground plane.</summary>
        public float radius = 0.5f;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field in this stub, so reading it gives the same array and materials; Unity's
        /// getter returns a copied array of per-renderer material instances.
        /// </summary>
        public Material[] materials;
    }

    public class LineRenderer : Component { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Component
    {
        public Dictionary<string, int> integers = new Dictionary<string, int>();
        public HashSet<string> triggers = new HashSet<string>();
        public string playing;

        public void SetInteger(string name, int value) => integers[name] = value;
        /// <summary>
        /// Triggers stay set until Rebind in this stub; in Unity a trigger is reset once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void Play(string stateName) => playing = stateName;

        public void Rebind()
        {
            integers.Clear();
            triggers.Clear();
            playing = null;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Stand-in length in seconds.</summary>
        public float length = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        bool looping;
        float oneShotEnd;

        public bool isPlaying => looping || Time.time < oneShotEnd;

        public void Play()
        {
            // isPlaying then stays true until Stop in this stub; in Unity a source played without
            // loop stops when its clip ends.
            looping = true;
            Console.WriteLine($"[audio] {gameObject.name} plays {clip.name}");
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShotEnd = Time.time + clip.length;
            Console.WriteLine($"[audio] {gameObject.name} plays {clip.name}");
        }

        public void Stop()
        {
            looping = false;
            oneShotEnd = 0;
            Console.WriteLine($"[audio] {gameObject.name} stops");
        }
    }
}
