// Stand-in for the Unity engine (not Unity's code): the frame loop that the host drives. It calls
// the script messages by name, runs coroutines, Invoke, physics, destruction and scene loads, all
// on simulated time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static int frame;
        internal static bool inEndOfFrame, loading;
        static double fixedTime;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Exceptions thrown by scripts, logged and survived as the engine does.</summary>
        public static readonly List<string> errors = new List<string>();

        /// <summary>Every object, in creation order.</summary>
        public static GameObject[] AllObjects() { return objects.ToArray(); }

        /// <summary>Ends every object, the kept ones too, and starts the clock and input anew.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear();
            destroyQueue.Clear();
            errors.Clear();
            AndroidJavaObject.pending.Clear();
            SceneManager.pending = -1;
            SceneManager.asyncLoads.Clear();
            frame = 0;
            fixedTime = 0;
            Time.time = Time.unscaledTime = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.EndFrame();
            Input.mouseButton = false;
        }

        /// <summary>Plays one frame of the given length in seconds.</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            AndroidJavaObject.Deliver();

            foreach (MonoBehaviour b in Behaviours()) if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
            fixedTime += Time.deltaTime;
            // There is no cap on catch-up steps like Unity's maximum allowed timestep. For
            // example, a frame of 1 second at the default fixedDeltaTime of 0.02 runs FixedUpdate
            // and physics 50 times.
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours()) if (b.enabled) Call(b, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (Routine r in b.routines.ToArray()) if (!r.atEndOfFrame) Resume(r);
                foreach (Routine i in b.invokes.ToArray())
                {
                    if (Time.time < i.due - 1e-4f || !b.invokes.Contains(i)) continue;
                    if (i.repeat < 0) b.invokes.Remove(i); else i.due += i.repeat;
                    Call(b, i.method);
                }
            }

            inEndOfFrame = true;
            foreach (MonoBehaviour b in Behaviours()) foreach (Routine r in b.routines.ToArray()) if (r.atEndOfFrame) Resume(r);
            inEndOfFrame = false;
            foreach (var d in destroyQueue.ToArray())
            {
                if (Time.time < d.at - 1e-4f) continue;
                destroyQueue.Remove(d);
                if (d.obj is GameObject go) Kill(go);
                else if (d.obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            SceneManager.EndOfFrame();
            Input.EndFrame();
        }

        static void Resume(Routine r)
        {
            if (r.owner.routines.Contains(r) && frame >= r.notBefore && r.ready()) r.Step();
        }

        /// <summary>The scripts of every active object, in creation order.</summary>
        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is MonoBehaviour b && !b.destroyed) list.Add(b);
            return list;
        }

        /// <summary>Sends a message to every active script that has a method of that name taking these arguments.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, message, args);
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (c.Name == name && c.GetParameters().Length == args.Length) { m = c; break; }
                methods[(type, name, args.Length)] = m;
            }
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            for (int i = 0; i < ps.Length; i++) if (args[i] != null && !ps[i].ParameterType.IsInstanceOfType(args[i])) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            errors.Add(e.ToString());
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Calls Awake on the scripts of an active object and its active children that have not woken yet.</summary>
        internal static void Awaken(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (Transform t in go.transform.children.ToArray()) Awaken(t.gameObject);
        }

        internal static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            // No OnDisable or OnDestroy is called on the scripts of ended objects, unlike Unity.
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Builds a scene: every script wakes once the builder has wired all the objects.</summary>
        internal static void Build(Action builder)
        {
            loading = true;
            try { builder(); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Awaken(go);
        }

        /// <summary>Copies an object with its children and components; references into the copied tree point into the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            // Every instance field of each copied script is copied, private and unserialized ones
            // too, unlike Unity, which copies only serialized fields and leaves the others at
            // their defaults.
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform))
                    for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(c, Remap(f.GetValue(c), map));
            copy.transform.position = original.transform.position;
            loading = wasLoading;
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map)
        {
            Transform t = (Transform)g.transform.Clone();
            GameObject n = new GameObject(g.name, t) { tag = g.tag };
            n.SetActive(g.activeSelf);
            map[g] = n;
            map[g.transform] = t;
            foreach (Component c in g.components)
                if (!(c is Transform)) { Component k = c.Clone(); n.Attach(k); map[c] = k; }
            foreach (Transform child in g.transform.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return n;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Each UnityEvent in the copy starts empty, whereas Unity copies its persistent
            // listeners.
            if (v is Events.UnityEvent) return new Events.UnityEvent();
            if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Lists and other collections stay shared with the original; only Object references
            // and arrays of Objects are remapped.
            return v;
        }
    }
}
