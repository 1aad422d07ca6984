// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not Unity, only the members that the
// game's scripts call, behaving as they expect, and a small player loop (PlayerLoop) with which a host
// plays frames over the scene's objects and delivers trigger contacts. Art is a blank named placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) { PlayerLoop.destroyed.Add(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Finds an active object by name, as Unity does.
        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray()) PlayerLoop.Call(component, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>
    /// Plays frames over the scene's objects: Awake then Start for what has not started (all the
    /// frame's Awakes first), then Update on every active and enabled script. Callbacks are found by
    /// name, and an exception in one goes to the log while the frame goes on, as in Unity.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();

        public static IEnumerable<GameObject> Objects => objects;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            var fresh = live.Where(b => !b.started).ToList();
            fresh.ForEach(b => b.started = true);
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => Call(b, "Start"));
            foreach (var b in live)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            }
            foreach (var o in destroyed.OfType<GameObject>())
            {
                o.transform.parent = null;
                objects.Remove(o);
            }
            destroyed.Clear();
        }

        // A trigger contact: OnTriggerEnter on the scripts of both, each with the other's collider.
        public static void Trigger(GameObject a, GameObject b)
        {
            foreach (var c in a.components.ToArray()) Call(c, "OnTriggerEnter", b.GetComponent<Collider>());
            foreach (var c in b.components.ToArray()) Call(c, "OnTriggerEnter", a.GetComponent<Collider>());
        }

        // Unloads the scene: OnDestroy on each script that has woken, then its objects go.
        public static void Clear()
        {
            foreach (var b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.started).ToList()) Call(b, "OnDestroy");
            objects.Clear();
            destroyed.Clear();
        }

        internal static void Call(Component target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(target.GetType().Name + "." + method + ": " + e.InnerException.Message); }
        }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        Num.Quaternion rotation = Num.Quaternion.Identity;

        // Moving an object carries its children, so each keeps its offset.
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                var delta = value - worldPosition;
                worldPosition = value;
                foreach (var child in children) child.position += delta;
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 forward => Rotate(new Vector3(0, 0, 1));

        public int GetChildCount() => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) { position += Rotate(translation); }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            float length = Vector3.Distance(worldPosition, position);
            if (length == 0) return;
            rotation = Num.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), -MathF.Asin(d.y / length), 0);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis), angle * MathF.PI / 180);
            Vector3 offset = Num.Vector3.Transform(position - point, turn);
            position = point + offset;
            rotation = Num.Quaternion.Normalize(turn * rotation);
        }

        Vector3 Rotate(Vector3 v) => Num.Vector3.Transform(v, rotation);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Num.Vector3(Vector3 v) => new Num.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a, b);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }

    public class Texture : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        // The camera on the object tagged "MainCamera".
        public static Camera main => PlayerLoop.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        // The clip last played: this stand-in keeps it playing.
        public string playing { get; private set; }

        public void Play(string animation) { playing = animation; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape, R }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // For the host: the player presses or lets go of a key.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key); else held.Remove(key);
        }
    }

    public static class Debug
    {
        // The player's log: standard error.
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static IEnumerable<KeyValuePair<string, int>> All => ints;

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        // A scene asked for by LoadLevel, an int build index or a name, for the host to load.
        public static object levelToLoad;
        public static int loadedLevel { get; set; }
        public static string loadedLevelName { get; set; }
        public static bool quitting;
        public static string openedURL { get; private set; }

        public static void LoadLevel(int index) { levelToLoad = index; }

        public static void LoadLevel(string name) { levelToLoad = name; }

        public static void Quit() { quitting = true; }

        // There is no store or browser here: the address is kept and logged.
        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
