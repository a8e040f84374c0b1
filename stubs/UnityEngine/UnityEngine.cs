// A plain stand-in for the Unity engine: what the scripts call, and in Engine the engine's part of running them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            // Unlike Unity, where a clone keeps the original's active state, this copy is always
            // active, and its components are shallow member copies that get no Awake or OnEnable.
            copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Removal happens at once and only for GameObjects, while Unity defers destruction to the
        /// end of the frame and can also destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        public string tag;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }
    public class Collider2D : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public struct Vector3
    {
        public float x, y, z;
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion { public float x, y, z, w; }

    public class SerializeField : Attribute { }

    /// <summary>
    /// Here Time.time is a settable field that Engine.Frame advances; in Unity it is read-only.
    /// </summary>
    public static class Time { public static float time; }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    // The engine's part: the scene, its frames, trigger hits, the fields a scene file sets.
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new();
        static readonly HashSet<MonoBehaviour> started = new();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Frame(float seconds = 0.02f)
        {
            Time.time += seconds;
            var objects = scene.ToArray();
            foreach (var step in new[] { "Start", "FixedUpdate", "Update" })
                foreach (var o in objects)
                    foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToArray())
                        if (o.activeSelf && scene.Contains(o))
                        {
                            if (started.Add(behaviour)) Call(behaviour, "Start");
                            if (step != "Start") Call(behaviour, step);
                        }
        }

        public static void Trigger(GameObject target, Collider2D hit)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
                Call(behaviour, "OnTriggerEnter2D", hit);
        }

        public static void Set(Component component, string field, object value) =>
            component.GetType().GetField(field, Members).SetValue(component, value);

        public static void Load()
        {
            scene.Clear();
            started.Clear();
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, Members)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
