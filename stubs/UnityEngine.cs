// A plain stand-in for the Unity engine, so that the game's scripts build and run outside Unity.
// It holds only the members that src/, the example and the tests call; Engine.Frame plays the
// engine's loop for one frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // As in the engine, a behaviour added to an active object wakes at once.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                if (activeSelf)
                    behaviour.Enable();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating calls no OnDisable here, unlike Unity, which sends OnDisable to the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (value)
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                    behaviour.Enable();
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child's exact name matches here, unlike Unity, where Find also takes a
        /// path such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);

        public void SetSiblingIndex(int index)
        {
            if (parent == null)
                return;
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }
    }

    public class MonoBehaviour : Component
    {
        bool awoken;
        internal bool started;

        // Awake runs once, when the object is first active; OnEnable each time it becomes active.
        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public static void print(object message) => System.Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    // The engine's loop: each call runs one frame of the given seconds.
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();

        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.timeSinceLevelLoad += seconds;
            foreach (MonoBehaviour behaviour in Active().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Active())
                behaviour.Call("Update");
            foreach (var due in waiting.Where(w => w.resumeAt <= Time.timeSinceLevelLoad).ToList())
            {
                waiting.Remove(due);
                Resume(due.routine);
            }
            foreach (MonoBehaviour behaviour in Active())
                behaviour.Call("OnGUI");
        }

        /// <summary>
        /// Only the object's own flag counts here, so a behaviour under an inactive parent still
        /// runs, unlike Unity, which requires the whole hierarchy to be active.
        /// </summary>
        static IEnumerable<MonoBehaviour> Active() =>
            behaviours.ToList().Where(behaviour => behaviour.gameObject.activeSelf);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((routine, Time.timeSinceLevelLoad + ((WaitForSeconds)routine.Current).seconds));
        }

        // Clears the scene, the coroutines and the clock, for a test to start anew.
        public static void Reset()
        {
            behaviours.Clear();
            waiting.Clear();
            Time.unscaledDeltaTime = 0;
            Time.timeSinceLevelLoad = 0;
            Application.targetFrameRate = -1;
            GUI.LastLabel = null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, unlike Unity, which reports the real window's size.
        /// </summary>
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }

    // Saved values, kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)System.Math.Floor(f);
        public static float Ceil(float f) => (float)System.Math.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // The maximum is left out.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // A blank placeholder picture with a name.
    public class Sprite
    {
        public string name;
        public Sprite(string name) => this.name = name;
    }

    // Drawing keeps the label's text, where the example and the tests read it.
    public static class GUI
    {
        public static string LastLabel { get; internal set; }
        public static void Label(Rect position, string text, GUIStyle style) => LastLabel = text;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public enum TextAnchor { UpperLeft }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}
