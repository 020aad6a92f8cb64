// Stands in for the Unity engine: the components, input, settings and drawing calls the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays from Play until the clip's length has passed or Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && clip && Time.unscaledTime - startedAt < clip.length;

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    // No navigation mesh: each frame the object moves straight toward the destination at speed.
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        /// <summary>
        /// The agent moves at full speed from the first frame and stops exactly on the destination,
        /// unlike Unity's, which accelerates, brakes and can keep a stopping distance.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way * (step / way.magnitude);
        }
    }

    public class Camera : Behaviour
    {
        // The camera rendering now, while OnWillRenderObject is sent.
        public static Camera current { get; internal set; }
    }

    // A flag only: no motion.
    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    // Taken as the axis-aligned box around its object's position (no rotation, no scale).
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 extents => new Vector3(0, 0, 0);

        internal bool Touches(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, e = extents + other.extents;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 extents => size * 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public class Collision
    {
        internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }

    public class Texture : Object
    {
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    // The stand-in renderer: records each texture drawn in the frame, for the host to read.
    public static class GUI
    {
        public static readonly List<(Texture texture, Rect position, float angle, Vector2 pivot)> drawn = new List<(Texture texture, Rect position, float angle, Vector2 pivot)>();
        internal static float angle;
        internal static Vector2 pivot;
        public static void DrawTexture(Rect position, Texture image) => drawn.Add((image, position, angle, pivot));
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            // Each call adds its angle but replaces the pivot, so two rotations around different
            // points become one rotation around the last pivot, unlike Unity, which composes them
            // into GUI.matrix.
            GUI.angle += angle;
            GUI.pivot = pivotPoint;
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// An axis that was never set reads 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        // The host's input: sets what GetAxis reads.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    // Held while the program runs.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void DeleteAll() => ints.Clear();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
    }
}
