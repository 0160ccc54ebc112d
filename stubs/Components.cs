// Stand-in for the Unity components the game's scripts use, for the ControlFreak2 input asset and
// for TextMeshPro. What a player would see or hear is printed as one line; art and sound are
// placeholders, a clip is its name. Physics moves a body by its velocity only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class Collider : Component { }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public object Get(string name) => values.GetValueOrDefault(name);
    }

    /// <summary>The legacy Animation component: the clip it plays.</summary>
    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        public void Play(string clip)
        {
            if (clip != playing) Engine.Print($"{gameObject.name} plays {clip}");
            playing = clip;
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Engine.Print($"{gameObject.name} sounds {clip?.name}"); }

        public void Stop()
        {
            if (isPlaying) Engine.Print($"{gameObject.name} stops");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip once) => Engine.Print($"{gameObject.name} sounds once {once.name}");
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward its destination, with no path finding.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        void Update()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.Print($"scene {name} loads");
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        string shown;
        public string text
        {
            get => shown;
            set { if (value != shown) Engine.Print($"{gameObject.name} reads {value}"); shown = value; }
        }
    }
}

namespace ControlFreak2
{
    /// <summary>Input as the host sets it: keys down this frame, keys held, and axes by name.</summary>
    public static class CF2Input
    {
        public static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>(), Held = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static float GetAxisRaw(string axis) => Axes.GetValueOrDefault(axis);
        public static bool GetButton(string axis) => GetAxisRaw(axis) != 0;
    }

    public static class CFCursor
    {
        public static bool visible;
        public static CursorLockMode lockState;
    }
}
