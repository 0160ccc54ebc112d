// Stand-in for the Unity engine's core, which is not rebuilt here: the scene's objects, their
// components and the frame loop that sends them their messages, with coroutines. Only what the
// game's scripts call, and what the host (example/, tests/) needs to drive it, is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ControlFreak2;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: the scene, the frame loop and the printed lines.</summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        public static float Step = 1 / 60f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Log = new List<string>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static double now;
        static double fixedTime;

        public static void Reset()
        {
            Objects.Clear(); Log.Clear(); routines.Clear();
            now = fixedTime = 0;
            Step = 1 / 60f;
            CF2Input.Down.Clear(); CF2Input.Held.Clear(); CF2Input.Axes.Clear();
            CFCursor.visible = false; CFCursor.lockState = CursorLockMode.None;
            Application.quit = false;
        }

        public static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine($"[{now:0.00}] {line}");
        }

        /// <summary>Runs the frames of that much game time.</summary>
        public static void Run(float seconds)
        {
            for (double end = now + seconds - Step / 2; now < end && !Application.quit;) Frame();
        }

        public static void Frame()
        {
            foreach (var b in Behaviours().Where(b => !b.awake)) { b.awake = true; Send(b, "Awake"); }
            foreach (var b in Behaviours().Where(b => b.enabled && !b.started)) { b.started = true; Send(b, "Start"); }
            for (fixedTime += Step; fixedTime >= FixedStep; fixedTime -= FixedStep)
            {
                Time.deltaTime = FixedStep;
                Each("FixedUpdate");
                foreach (var rb in Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()))
                    if (rb != null && !rb.isKinematic) rb.transform.position += rb.velocity * FixedStep;
            }
            Time.deltaTime = Step;
            now += Step;
            Each("Update");
            foreach (var r in routines.ToList())
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (now >= r.until) { routines.Remove(r); Resume(r.owner, r.routine); }
            Each("LateUpdate");
            CF2Input.Down.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((owner, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
            }
            catch (Exception e) { Print($"{owner.GetType().Name}: {e.Message}"); }
        }

        static List<Behaviour> Behaviours() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        /// <summary>Calls a message method found by name, whatever its access, with its one parameter or none.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // With no such method, nothing happens; an exception inside the method is printed, not
            // thrown.
            try { m?.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Print($"{c.GetType().Name}.{message}: {e.InnerException.Message}"); }
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value) Engine.Print($"{name} {(value ? "on" : "off")}");
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string message, object arg = null)
        {
            // When no component has the method, this stub does nothing. In Unity, SendMessage's
            // default RequireReceiver option logs an error instead.
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Engine.Send(c, message, arg);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine; this stub has no
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>A child keeps its world place when parented, and follows its parent after.</summary>
        public Transform parent
        {
            get => parentTransform;
            set { var p = position; var r = rotation; parentTransform = value; position = p; rotation = r; }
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

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here, unlike Unity, which logs "Null".
        /// </summary>
        public static void Log(object message) => Engine.Print(message.ToString());
    }

    public static class Application
    {
        public static bool quit { get; internal set; }
        public static void Quit() { quit = true; Engine.Print("the game quits"); }
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// Only six keys, numbered from 0. In Unity, letters take their character codes, for example E
    /// is 101.
    /// </summary>
    public enum KeyCode { E, F, L, Q, R, LeftShift }
    public enum CursorLockMode { None, Locked }
}
