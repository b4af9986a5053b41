// Stand-in for the Unity engine (UnityEngine). Not the engine: only the members that the game's
// scripts call, with the behaviour they rely on, and Engine.Frame, through which the start runs a
// frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject with its components' fields, under the parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unlike Unity, which copies the whole hierarchy and points references inside it at
            // the copies, this copies only the object's own components, shallowly: children are
            // not copied, lists are shared and fields still name the original's objects.
            var copy = new GameObject(original.name + "(Clone)") { active = original.active };
            copy.transform.parent = parent;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(component => !(component is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
            }
            if (copy.activeInHierarchy) copy.Activate(true);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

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
    }

    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => Engine.coroutines.Remove(coroutine);

        /// <summary>Calls a message such as Awake or Update, private or not, where the script has it.</summary>
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception from a message leaves Send and stops the rest of the frame here, unlike
            // Unity, which logs it and goes on with the other scripts.
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy != was) Activate(!was);
        }

        /// <summary>Enables or disables this object's scripts and those of its active children.</summary>
        internal void Activate(bool enable)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Activate(behaviour, enable);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.active) child.gameObject.Activate(enable);
        }

        private static void Activate(MonoBehaviour behaviour, bool enable)
        {
            if (!enable)
            {
                behaviour.Send("OnDisable");
                Engine.coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
            behaviour.Send("OnEnable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) Activate(behaviour, true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            // A yield of null waits only for the next coroutine pass. For a coroutine started
            // during Update, that pass is in the same frame, unlike Unity, which resumes it in the
            // next frame.
            resumeAt = Engine.now + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The engine's player loop, driven by the start.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;

        /// <summary>Every object made since the last Reset, in the order made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            now = 0;
        }

        /// <summary>
        /// One frame: Start, once, on scripts that have not started; Update on active scripts; then
        /// the coroutines whose wait has passed.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            foreach (var behaviour in ActiveBehaviours().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in ActiveBehaviours()) behaviour.Send("Update");
            foreach (var coroutine in coroutines.ToList())
                if (coroutines.Contains(coroutine) && coroutine.resumeAt <= now + 1e-6) coroutine.Step();
        }

        private static IEnumerable<MonoBehaviour> ActiveBehaviours() =>
            objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.gameObject.activeInHierarchy);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        OSXPlayer,
        Android,
        IPhonePlayer
    }

    /// <summary>
    /// Unlike Unity's read-only Application.platform, this one can be set.
    /// </summary>
    public static class Application
    {
        /// <summary>The platform that the engine plays; the start sets it.</summary>
        public static RuntimePlatform platform { get; set; }
    }
}
