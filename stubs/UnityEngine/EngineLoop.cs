// Stand-in for the Unity engine's player loop: what the engine does to scripts between frames
// (serialized field defaults, Awake, Start, Update, coroutines). The host calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>One frame: Start for the new components, Update for all, then the coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Running().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    if (!Runs(b) || b.started) { continue; }
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        try { StartCoroutine(b, routine); }
                        catch (Exception e) { Debug.LogException(e); }
                    }
                }
            }
            List<MonoBehaviour> running = Running();
            foreach (MonoBehaviour b in running)
            {
                if (Runs(b) && b.started) { Call(b, "Update"); }
            }
            // The list is walked after Update, so a coroutine started in Update that yields null
            // steps again in the same frame here. In Unity it would resume on the next frame.
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); }
                else if (c.Ready())
                {
                    try { c.Step(); }
                    catch (Exception e) { c.done = true; Debug.LogException(e); }
                    if (c.done) { coroutines.Remove(c); }
                }
            }
        }

        /// <summary>Unloads the scene: every object goes, with its coroutines.</summary>
        public static void Clear()
        {
            foreach (GameObject go in GameObject.all.ToList()) { Object.DestroyImmediate(go); }
            coroutines.Clear();
        }

        static List<MonoBehaviour> Running()
        {
            return GameObject.all.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(Runs).ToList();
        }

        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        static object Call(MonoBehaviour b, string methodName)
        {
            try { return Send(b, methodName); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            c.Step();
            if (!c.done) { coroutines.Add(c); }
            return c;
        }

        /// <summary>Calls a method without parameters by name, as the engine's messages do.</summary>
        internal static object Send(Component target, string methodName)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, Members, null, Type.EmptyTypes, null);
                if (m != null) { return m.Invoke(target, null); }
            }
            return null;
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) { return; }
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) { Awake(b); }
            foreach (Transform child in go.transform.children.ToList()) { Activate(child.gameObject); }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                // Only Awake is sent. Unity follows Awake with OnEnable, which this stub never
                // calls.
                Send(b, "Awake");
            }
        }

        /// <summary>
        /// What the serializer gives a component added in the editor: empty arrays, lists and
        /// strings, and a new instance of each serializable class, for the public fields.
        /// </summary>
        public static void SetSerializedDefaults(object target, int depth = 0)
        {
            if (depth > 7) { return; }
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.GetValue(target) != null) { continue; }
                object value = DefaultFor(f.FieldType);
                if (value == null) { continue; }
                if (!(value is string) && !(value is Array) && !(value is IList)) { SetSerializedDefaults(value, depth + 1); }
                f.SetValue(target, value);
            }
        }

        static object DefaultFor(Type type)
        {
            if (type == typeof(string)) { return string.Empty; }
            if (type.IsArray) { return Array.CreateInstance(type.GetElementType(), 0); }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { return Activator.CreateInstance(type); }
            if (type.IsClass && !type.IsAbstract && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type)
                && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            object wait = routine.Current;
            if (wait is WaitForSeconds) { return Time.time >= resumeAt; }
            if (wait is WWW www) { return www.isDone; }
            if (wait is Coroutine inner) { return inner.done; }
            // Yields this stub does not know, such as WaitUntil or WaitForEndOfFrame, count as
            // ready at the next pass. Unity instead waits for their own condition or point in the
            // frame.
            return true;
        }

        internal void Step()
        {
            done = !routine.MoveNext();
            if (!done && routine.Current is WaitForSeconds w) { resumeAt = Time.time + w.seconds; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
