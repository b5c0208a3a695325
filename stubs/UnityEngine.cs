// Stand-in for the Unity engine (UnityEngine), so that the game's scripts build and run under .NET:
// the objects, components and transforms that the scripts use, and the player that loads a scene,
// wakes and starts its scripts, runs their frames, Invoke and delayed Destroy. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>False for null and for destroyed objects, as in `if (!pacerController)`.</summary>
        public static implicit operator bool(Object exists) => exists is not null && !exists.destroyed;

        /// <summary>A copy of a prefab, built afresh from its build code, in the scene and awake.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject prefab = original as GameObject;
            GameObject copy = prefab.build();
            copy.name = prefab.name + "(Clone)";
            copy.transform.position = position;
            Player.roots.Add(copy);
            Player.Awaken(copy);
            return copy as T;
        }

        public static void Destroy(Object obj, float t) => Player.Schedule(t, () => Destroy(obj));

        public static void Destroy(Object obj)
        {
            if (!obj) { return; }
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
                Player.roots.Remove(gameObject);
                foreach (GameObject part in gameObject.Hierarchy(true).ToArray())
                {
                    part.destroyed = true;
                    part.components.ForEach(component => component.destroyed = true);
                }
            }
            else
            {
                Component component = (Component)obj;
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Player.Active().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A prefab's build code: Instantiate builds each copy with it.</summary>
        internal Func<GameObject> build;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
        {
            if (!includeInactive && !activeSelf) { yield break; }
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject g in child.gameObject.Hierarchy(includeInactive)) { yield return g; }
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Player.Active().Contains(this)) { Player.Awaken(this); }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>The first active object of that name in the scene.</summary>
        public static GameObject Find(string name) => Player.Active().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.children.Remove(this);
            if (parent != null) { Player.roots.Remove(gameObject); parent.children.Add(this); }
            this.parent = parent;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) =>
            Player.Schedule(time, () => { if (this) { Player.Call(this, methodName); } });
    }

    public class Canvas : Behaviour { }

    public class Animator : Behaviour { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>A wide screen.</summary>
        public static int width => 1280;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>
    /// The Unity player's part: the scene's root objects, the frames that wake, start and update
    /// their scripts, and what is due at a later time.
    /// </summary>
    public static class Player
    {
        public const float frameTime = 0.02f;
        private static int frameCount;
        public static float time => frameCount * frameTime;
        public static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<(float due, Action action)> scheduled = new List<(float, Action)>();

        /// <summary>Destroys the old scene and wakes the new one, built from these roots.</summary>
        public static void LoadScene(params GameObject[] newRoots)
        {
            foreach (GameObject root in roots.ToArray()) { Object.Destroy(root); }
            roots.AddRange(newRoots);
            foreach (GameObject root in newRoots) { Awaken(root); }
        }

        /// <summary>Runs frames for that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (float end = time + seconds - frameTime / 2; time < end;) { Frame(); }
        }

        public static void Frame()
        {
            frameCount++;
            // Half a frame of slack, so that float sums of times do not push a due call a frame late.
            foreach (var due in scheduled.Where(s => s.due <= time + frameTime / 2).ToArray())
            {
                scheduled.Remove(due);
                due.action();
            }
            foreach (GameObject root in roots.ToArray()) { Awaken(root); }
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started).ToArray())
            {
                if (Running(script)) { script.started = true; Call(script, "Start"); }
            }
            foreach (MonoBehaviour script in Scripts().ToArray())
            {
                if (Running(script)) { Call(script, "Update"); }
            }
        }

        internal static IEnumerable<GameObject> Active() => roots.ToArray().SelectMany(r => r.Hierarchy(false));

        internal static void Schedule(float delay, Action action) => scheduled.Add((time + delay, action));

        internal static void Awaken(GameObject gameObject)
        {
            foreach (Component component in gameObject.Hierarchy(false).SelectMany(g => g.components).ToArray())
            {
                if (!component.awoken && component.gameObject.activeInHierarchy)
                {
                    component.awoken = true;
                    Call(component, "Awake");
                }
            }
        }

        private static IEnumerable<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>();

        private static bool Running(MonoBehaviour script) => script && script.enabled && script.gameObject.activeInHierarchy;

        /// <summary>Calls a script's method of that name that takes nothing, as Unity's messages do.</summary>
        internal static void Call(Component script, string methodName)
        {
            for (Type type = script.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
