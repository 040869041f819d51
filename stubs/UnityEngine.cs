// Stand-in for the Unity engine, which can't be had here and is not rebuilt: only the members that
// the game's scripts call, plus the host members Engine.Step, Input.SetKey and
// GameObject.SendMessage with which the example and the tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy();
            copy.transform.position = position;
            if (copy.activeSelf)
                copy.Activated(true);
            return copy;
        }

        /// <summary>
        /// Only a GameObject is accepted, and it is deactivated and dropped at once, unlike Unity,
        /// which also destroys components and delays destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
            GameObject.all.Remove(go);
        }

        /// <summary>
        /// Does nothing here; Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.all.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (transform != null && activeInHierarchy)
                Enable(component as MonoBehaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (transform.parent == null || transform.parent.gameObject.activeInHierarchy)
                Activated(value);
        }

        internal void Activated(bool on)
        {
            // Deactivation stops coroutines but sends no OnDisable, unlike Unity, which calls it.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
                if (on) Enable(behaviour);
                else behaviour.routines.Clear();
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.Activated(on);
        }

        static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour == null)
                return;
            if (!behaviour.awoken) {
                behaviour.awoken = true;
                behaviour.Send("Awake", null);
            }
            if (behaviour.enabled)
                behaviour.Send("OnEnable", null);
        }

        /// <summary>Host: calls the named message on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(methodName, value);
        }

        internal GameObject Copy()
        {
            GameObject copy = (GameObject)Clone();
            copy.components = new List<Component>();
            foreach (Component component in components) {
                Component c = (Component)component.Clone();
                c.gameObject = copy;
                copy.components.Add(c);
                if (c is Transform) {
                    copy.transform = (Transform)c;
                    copy.transform.parent = null;
                    copy.transform.children = new List<Transform>();
                }
                if (c is MonoBehaviour) {
                    ((MonoBehaviour)c).routines = new List<MonoBehaviour.Routine>();
                    ((MonoBehaviour)c).awoken = ((MonoBehaviour)c).started = false;
                }
            }
            all.Add(copy);
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// worldPositionStays is ignored and no position is adjusted, unlike Unity, which keeps the
        /// world position when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it sends neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine { public IEnumerator it; public double until; }

        internal List<Routine> routines = new List<Routine>();
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }

        public void StartCoroutine(IEnumerator routine)
        {
            Advance(new Routine { it = routine });
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Send(methodName, null));
        }

        internal void Advance(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.it.MoveNext())
                return;
            WaitForSeconds wait = routine.it.Current as WaitForSeconds;
            // A coroutine yielding null gets a wait of zero, so one started from Update can resume
            // in that same frame, while Unity resumes it on the next frame.
            routine.until = Time.now + (wait == null ? 0 : wait.seconds);
            routines.Add(routine);
        }

        internal object Send(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    /// <summary>Host: runs frames of the game loop.</summary>
    public static class Engine
    {
        internal static readonly List<Action> nextFrame = new List<Action>();

        /// <summary>
        /// Each frame is 0.02 s of game time times Time.timeScale: it delivers what was queued for
        /// it, calls Start once and then Update on the enabled scripts of active objects, then
        /// resumes each coroutine whose wait has passed.
        /// </summary>
        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++) {
                Time.now += 0.02 * Time.timeScale;
                Action[] queued = nextFrame.ToArray();
                nextFrame.Clear();
                foreach (Action action in queued)
                    action();
                MonoBehaviour[] live = GameObject.all.Where(go => go.activeInHierarchy)
                    .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
                foreach (MonoBehaviour behaviour in live.Where(b => b.enabled)) {
                    if (!behaviour.started) {
                        behaviour.started = true;
                        behaviour.Send("Start", null);
                    }
                    behaviour.Send("Update", null);
                }
                Input.released.Clear();
                foreach (MonoBehaviour behaviour in live)
                    foreach (MonoBehaviour.Routine routine in behaviour.routines.ToArray())
                        if (routine.until <= Time.now + 1e-6 && behaviour.routines.Contains(routine))
                            behaviour.Advance(routine);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public enum KeyCode { LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        /// <summary>True in the one frame after the key was let go.</summary>
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

        /// <summary>Host: presses or releases a key.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else if (held.Remove(key)) released.Add(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        internal static double now;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Ints kept in memory; Save writes them to PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get {
                if (values == null)
                    values = !File.Exists(FileName) ? new Dictionary<string, int>()
                        : File.ReadAllLines(FileName).Select(line => line.Split('='))
                            .ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
                return values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Only this writes the file; Unity also saves PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
