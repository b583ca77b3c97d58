// Stand-in for the Unity engine (UnityEngine): objects, game objects and components, with the
// engine's lifecycle (Awake when active, Start and Update frames in EngineLoop). Not the engine:
// nothing is rendered, no scene files are read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || (object)a == (object)b && !IsNull(a); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity returns the name followed by the type in brackets; this stub returns only the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// This stub destroys at once. Unity's Destroy waits until the end of the frame, so the
        /// object stays usable until then.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) { return; }
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) { DestroyImmediate(child.gameObject); }
                if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); }
                foreach (Component c in go.components) { c.destroyed = true; }
                GameObject.all.Remove(go);
                go.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>Every live object of type T, the inactive ones too when asked.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.all.ToList())
            {
                if (!includeInactive && !go.activeInHierarchy) { continue; }
                if (go is T t) { found.Add(t); }
                found.AddRange(go.components.OfType<T>());
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            transform = t;
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name)
        {
            // Unity also accepts a slash-separated path; this stub matches only an exact name.
            return all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent on activation changes, unlike Unity.
            active = value;
            EngineLoop.Activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            component.gameObject = this;
            EngineLoop.SetSerializedDefaults(component);
            components.Add(component);
            if (activeInHierarchy) { EngineLoop.Awake(component); }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (!includeInactive && !activeInHierarchy) { return found.ToArray(); }
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        /// <summary>Calls the method on each component of this object and its children that has it.</summary>
        public void BroadcastMessage(string methodName)
        {
            // A missing method is silently skipped. Unity's BroadcastMessage logs an error by
            // default when no component receives it.
            foreach (Component c in GetComponentsInChildren<Component>(true))
            {
                EngineLoop.Send(c, methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) { return found; }
            }
            return default(T);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) { parentTransform.children.Remove(this); }
                parentTransform = value;
                if (value != null) { value.children.Add(this); }
                EngineLoop.Activate(gameObject);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }
    }

    /// <summary>A plain component: panels carry one so the screens can be told apart.</summary>
    public class Animator : Behaviour
    {
    }

    /// <summary>Plays nothing; a play is printed.</summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("(sound: " + name + ")");
        }
    }

    /// <summary>Blank art: a sprite is only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
