// Stand-in for the Unity engine: objects with their components, and the engine's own part that
// registers the scenes, loads one and runs its frames (Start once, then Update, on each active behaviour).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public readonly GameObject parent;
        internal readonly List<GameObject> children = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            (parent == null ? Engine.roots : parent.children).Add(this);
        }

        /// <summary>
        /// Only the flag changes here; Unity's SetActive also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public Component AddComponent(Type type)
        {
            // Unity runs a new behaviour's Awake inside AddComponent; this stub calls no Awake,
            // only Start and Update from Frame.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // The name is copied once; in Unity a component's name is its GameObject's, so
            // renaming either one renames both.
            component.name = name;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        // Active objects only: this one first, then its children in order.
        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Active(new List<GameObject> { this }).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.Active().FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void Run()
        {
            if (!Engine.started.Contains(this))
            {
                Engine.started.Add(this);
                Call("Start");
            }
            Call("Update");
        }

        internal void Call(string method)
        {
            MethodInfo call = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (call != null)
            {
                Engine.Run(() => call.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
            }
        }
    }

    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        public static string scene { get; private set; }
        internal static string next;
        internal static readonly List<MonoBehaviour> started = new List<MonoBehaviour>();

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // The scene before is left: each behaviour that started gets OnDestroy.
        public static void LoadScene(string name)
        {
            started.ForEach(behaviour => behaviour.Call("OnDestroy"));
            started.Clear();
            roots.Clear();
            next = null;
            scene = name;
            scenes[name]();
        }

        // As Unity's console does, an exception is printed and the game goes on.
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        // The objects shown, each before its children.
        public static IEnumerable<GameObject> Active(List<GameObject> objects = null)
        {
            return (objects ?? roots).Where(o => o.activeSelf).SelectMany(o => Active(o.children).Prepend(o));
        }

        // A scene that LoadLevel asked for in the frame before is loaded first.
        public static void Frame(float deltaTime)
        {
            if (next != null)
            {
                LoadScene(next);
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                behaviour.Run();
            }
        }
    }
}
