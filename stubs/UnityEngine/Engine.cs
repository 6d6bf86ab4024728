// Engine stand-in (not Unity): time, input, screen, levels, camera, GUI, and the components that
// only hold state (renderers, meshes, sounds, animations, particles, UI), with no output of their own.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>Unscaled.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws an ArgumentException for an axis
        /// name that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => Host.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButtonDown(string buttonName) => Host.buttonsDown.Contains(buttonName);
        public static bool anyKey => Host.anyKey;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.RequestLoad(name);
        public static void LoadLevel(int index) => Host.RequestLoad(index);
        public static int loadedLevel => Host.loadedLevel;
        public static void Quit() => Host.quit = true;
    }

    /// <summary>Kept in memory only.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        /// <summary>
        /// Does nothing here, since the values live only in memory; Unity's Save writes them out.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>Looks along +z from its position, with no rotation.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f, farClipPlane = 1000;
        private Matrix4x4? projection;

        /// <summary>
        /// Takes the first object tagged MainCamera, whether or not its Camera is enabled; Unity
        /// returns the first enabled camera with that tag.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.camera;
        public float aspect => (float)Screen.width / Screen.height;

        public Matrix4x4 projectionMatrix
        {
            get => projection ?? Matrix4x4.Ortho(-aspect * orthographicSize, aspect * orthographicSize, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
            set => projection = value;
        }
        public void ResetProjectionMatrix() => projection = null;

        /// <summary>Pixels from the bottom-left corner, y up; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var view = world - transform.position;
            var clip = projectionMatrix.MultiplyPoint(new Vector3(view.x, view.y, -view.z));
            return new Vector3((clip.x + 1) / 2 * Screen.width, (clip.y + 1) / 2 * Screen.height, view.z);
        }
    }

    public static class GUI
    {
        /// <summary>A box drawn this frame, in screen pixels from the top-left corner.</summary>
        public sealed class Drawn
        {
            public Rect rect;
            public GUIStyle style;
            public float alpha;
        }

        public static Color color = Color.white;
        /// <summary>Every box drawn in this frame's OnGUI, for the host to read.</summary>
        public static readonly List<Drawn> boxes = new List<Drawn>();
        private static readonly Stack<Vector2> groups = new Stack<Vector2>();

        public static void BeginGroup(Rect position)
        {
            var at = groups.Count > 0 ? groups.Peek() : Vector2.zero;
            groups.Push(at + new Vector2(position.x, position.y));
        }
        public static void EndGroup() => groups.Pop();

        public static void Box(Rect position, GUIContent content, GUIStyle style)
        {
            var at = groups.Count > 0 ? groups.Peek() : Vector2.zero;
            boxes.Add(new Drawn { rect = new Rect(at.x + position.x, at.y + position.y, position.width, position.height), style = style, alpha = color.a });
        }
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIContent
    {
        public static readonly GUIContent none = new GUIContent();
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Mesh : Object
    {
        private Vector2[] uvs = new Vector2[0];
        /// <summary>Reads and writes copies, as in Unity.</summary>
        public Vector2[] uv { get => (Vector2[])uvs.Clone(); set => uvs = (Vector2[])value.Clone(); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        private bool own;
        /// <summary>This object's own copy of the shared mesh, made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (!own && sharedMesh != null) sharedMesh = new Mesh { name = sharedMesh.name, uv = sharedMesh.uv };
                own = true;
                return sharedMesh;
            }
            set { sharedMesh = value; own = true; }
        }
        internal override void Copied() => own = false;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played by PlayClipAtPoint, in order.</summary>
        public static readonly List<AudioClip> clipsPlayed = new List<AudioClip>();
        /// <summary>
        /// Play and Pause do nothing here, so no sound plays and the source keeps no playing state,
        /// unlike Unity.
        /// </summary>
        public void Play() { }
        public void Pause() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => clipsPlayed.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationState
    {
        public bool enabled;
        public float speed = 1, time;
        /// <summary>Seconds; a clip of finite length stops at its end, an endless one loops.</summary>
        public float length = float.PositiveInfinity;
    }

    /// <summary>States are made on first use of a clip name.</summary>
    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>Plays the first clip before the object's first Update.</summary>
        public bool playAutomatically = true;
        private bool begun;

        public AnimationState this[string clip]
        {
            get
            {
                if (!states.TryGetValue(clip, out var s)) states[clip] = s = new AnimationState();
                return s;
            }
        }

        public bool isPlaying => states.Values.Any(s => s.enabled);
        /// <summary>Plays the first clip.</summary>
        public void Play()
        {
            if (states.Count > 0) CrossFade(states.Keys.First(), 0);
        }
        /// <summary>
        /// fadeLength is ignored and the clip switches at once, whereas Unity blends over that
        /// time.
        /// </summary>
        public void CrossFade(string clip, float fadeLength)
        {
            var target = this[clip];
            foreach (var s in states.Values.Where(s => s != target)) s.enabled = false;
            if (!target.enabled) target.time = 0;
            target.enabled = true;
        }
        public void Stop()
        {
            foreach (var s in states.Values) { s.enabled = false; s.time = 0; }
        }
        public void Sample() { }

        internal void Begin()
        {
            if (!begun && playAutomatically) Play();
            begun = true;
        }

        internal void Tick()
        {
            foreach (var s in states.Values.Where(s => s.enabled))
            {
                s.time += Time.deltaTime * s.speed;
                if (s.time >= s.length) { s.enabled = false; s.time = 0; }
            }
        }

        internal override void Copied() => states = states.ToDictionary(kv => kv.Key, kv => new AnimationState
        {
            enabled = kv.Value.enabled, speed = kv.Value.speed, time = kv.Value.time, length = kv.Value.length,
        });
    }

    /// <summary>A box of the given size centred on the transform's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        internal bool Overlaps(Collider2D other)
        {
            var d = transform.position - other.transform.position;
            return Mathf.Abs(d.x) < (size.x + other.size.x) / 2 && Mathf.Abs(d.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Canvas : Behaviour { }

    public class RectTransform : Component
    {
        public Vector2 offsetMin, offsetMax, sizeDelta;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}
