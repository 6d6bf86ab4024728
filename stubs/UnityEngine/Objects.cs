// Engine stand-in (not Unity): objects, components, behaviours and transforms, as the scripts use
// them. The frame loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.toDestroy.Add(obj);
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true;
        public static Object Instantiate(Object original) => Host.Instantiate(original);
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Host.objects.Where(o => o != null).SelectMany(o => o.components.OfType<T>()).ToArray();
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Host.toWake.Add(b);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        /// <summary>By class name.</summary>
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(o => o.tag == tag && o != null).ToArray();

        /// <summary>
        /// Calls the named method, of any visibility, on each MonoBehaviour of this object; one that
        /// returns IEnumerator is started as a coroutine.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Host.Call(b, methodName, value, true);
        }

        public Animation animation => GetComponent<Animation>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public Animation animation => gameObject.animation;
        public Renderer renderer => gameObject.renderer;
        public Camera camera => gameObject.camera;
        public ParticleSystem particleSystem => gameObject.particleSystem;

        /// <summary>Called on a fresh copy made by Instantiate, to unshare what must not be shared.</summary>
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        /// <summary>A MonoBehaviour in the scene gets OnEnable/OnDisable when this changes.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && b.awoken) Host.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => Host.StartRoutine(this, routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int startFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>Rotation as Euler degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting it keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // Adds only the parent's position and ignores its rotation, unlike Unity, which also
            // applies the parent's rotation and scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform Find(string childName) => children.Find(c => c.gameObject.name == childName && c != null);
        public Transform FindChild(string childName) => Find(childName);

        /// <summary>
        /// Adds the angles to each Euler component, whereas Unity composes rotations; the two agree
        /// when only z ever changes.
        /// </summary>
        public void Rotate(Vector3 euler)
        {
            static float Wrap(float a) => (a % 360 + 360) % 360;
            var e = eulerAngles + euler;
            eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a component here adds nothing it requires, unlike Unity,
        /// which adds the required components too.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
