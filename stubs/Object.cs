// Stand-in for the Unity engine, which these machines lack and which is not rebuilt: its objects,
// components and transforms, with only the members the scripts in src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        public virtual string name { get; set; }

        /// <summary>Copies the object with its children and components into the running scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            GameObject.roots.Add(copy);
            return copy;
        }

        /// <summary>Removes the object from the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        /// <summary>The running scene's top objects; an object outside it, such as a prefab, is neither found nor run.</summary>
        public static readonly List<GameObject> roots = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) roots.Add(this);
        }

        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Public GUIStyle fields left empty get a new style, as the engine's serialiser gives them.</summary>
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            foreach (var field in componentType.GetFields())
                if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null) field.SetValue(component, new GUIStyle());
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray()) Application.Call(script, methodName);
        }

        public static GameObject Find(string name) => All().FirstOrDefault(obj => obj.name == name);

        internal static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(root => root.transform.Tree());

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name, false);
            copy.transform.localScale = transform.localScale;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var component in components.Skip(1)) copy.components.Add(component.CopyTo(copy));
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Rigidbody rigidbody => gameObject.rigidbody;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

        /// <summary>A copy of this component with its field values, on another object.</summary>
        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine up to its first yield; the frame loop resumes it from then on.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            copy.coroutines = new List<Coroutine>();
            return copy;
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        float resumeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        /// <summary>Goes on to the next yield once its wait, counted in scaled time, is over.</summary>
        internal void Step()
        {
            if (Time.time < resumeAt) return;
            if (routine.MoveNext()) resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            else done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Place, turn and size of an object; world values run through the parent chain (size does not).</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Quaternion local = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                GameObject.roots.Remove(gameObject);
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Quaternion localRotation { get => local; set => local = value.Normalized(); }

        public Quaternion rotation
        {
            get => parent == null ? local : parent.rotation * local;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = local * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public Transform FindChild(string name) => children.FirstOrDefault(child => child.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal IEnumerable<GameObject> Tree() => new[] { gameObject }.Concat(children.ToArray().SelectMany(child => child.Tree()));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class Material : Object { }

    /// <summary>A sound source with no clip: it only keeps whether it plays, and its volume and pitch.</summary>
    public class AudioSource : Component
    {
        public float volume = 1, pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>A box the size of the object's scale, around its position, kept square to the world axes.</summary>
    public class BoxCollider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) { gameObject = other; }
    }
}
