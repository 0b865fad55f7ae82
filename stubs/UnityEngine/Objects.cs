// Stand-in for the Unity engine (not Unity's code): objects, GameObjects, components and the
// Transform hierarchy, with only the members that src/ calls and that the host needs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class Header : Attribute { public Header(string header) { } }

    public enum Space { World, Self }

    public class Object
    {
        string m_name;
        internal bool destroyed;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        internal virtual bool IsDead { get { return destroyed; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDead, bNull = b is null || b.IsDead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here; any other original fails the cast and throws
            // InvalidCastException, whereas Unity's Instantiate also accepts components and other
            // objects.
            return (T)(Object)PlayerLoop.Clone((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = PlayerLoop.Clone((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>Destroys at the end of the frame, or t seconds of game time later.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null) PlayerLoop.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // This keeps the whole root of the given object's hierarchy, whereas Unity applies
            // DontDestroyOnLoad only to root objects, or components on them, and warns otherwise.
            go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool m_active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "GameObject", params Type[] types) : this(name, Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal GameObject(string name, Transform t)
        {
            this.name = name;
            Attach(transform = t);
            PlayerLoop.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>Wakes the scripts that become active; the coroutines of those that go inactive stop.</summary>
        public void SetActive(bool value)
        {
            m_active = value;
            // Only Awake is called here. Unlike Unity, no OnEnable or OnDisable is sent when the
            // object's state changes.
            if (activeInHierarchy) PlayerLoop.Awaken(this);
            else if (!value) StopCoroutines();
        }

        void StopCoroutines()
        {
            foreach (Component c in components) if (c is MonoBehaviour b) b.routines.Clear();
            foreach (Transform t in transform.children) t.gameObject.StopCoroutines();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour && activeInHierarchy) PlayerLoop.Awaken(this);
            return c;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole, so a name containing '/' never matches a path, unlike
            // Unity, which treats it as a path through the hierarchy.
            foreach (GameObject go in PlayerLoop.objects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Calls the method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, params object[] args)
        {
            // A message that no script on this object has is dropped silently, unlike Unity, whose
            // default SendMessage logs an error when there is no receiver.
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour b) PlayerLoop.Call(b, methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override bool IsDead { get { return destroyed || gameObject == null || gameObject.destroyed; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Clears what the engine keeps for a component, in a fresh copy.</summary>
        internal virtual void OnCopied() { }
        internal Component Clone()
        {
            Component c = (Component)MemberwiseClone();
            c.OnCopied();
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it never calls OnEnable or OnDisable as Unity's
        /// enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();
        internal List<Routine> invokes = new List<Routine>();

        internal override void OnCopied()
        {
            awoken = started = false;
            routines = new List<Routine>();
            invokes = new List<Routine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { owner = this, body = routine };
            routines.Add(r);
            r.Step();
            return new Coroutine();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new Routine { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Routine { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.method == methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        internal override void OnCopied() { children = new List<Transform>(); m_parent = null; }

        public Vector3 position
        {
            // A parent only adds its position here; its rotation and scale are ignored, unlike
            // Unity, where a child's world position turns and scales with its parent.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>Keeps the world position, as the engine does by default.</summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
            if (gameObject.activeInHierarchy) PlayerLoop.Awaken(gameObject);
        }

        /// <summary>A direct child by name, inactive ones too.</summary>
        public Transform Find(string n)
        {
            // Only direct children are searched, and a name with '/' is compared whole, unlike
            // Unity, which follows it as a path.
            foreach (Transform c in children) if (c.name == n) return c;
            return null;
        }

        /// <summary>
        /// The translation is added to localPosition without regard to the rotation, whereas
        /// Unity's default Space.Self moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += translation; }
        /// <summary>
        /// relativeTo is ignored, and the Euler angles are simply added.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) { rotation = Quaternion.Euler(rotation.euler + eulers); }
    }

    /// <summary>A UI transform: anchoredPosition is the local x, y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Coroutine { }

    /// <summary>A running coroutine, or an Invoke waiting for its time.</summary>
    internal class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string method;
        internal float due, repeat;
        internal int notBefore;
        internal bool atEndOfFrame;
        internal Func<bool> ready;

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        internal bool Step()
        {
            bool more;
            try { more = body.MoveNext(); }
            catch (Exception e) { PlayerLoop.LogException(e); more = false; }
            if (!more) { owner.routines.Remove(this); return false; }
            atEndOfFrame = body.Current is WaitForEndOfFrame;
            notBefore = atEndOfFrame && !PlayerLoop.inEndOfFrame ? PlayerLoop.frame : PlayerLoop.frame + 1;
            if (body.Current is WaitForSeconds w) { float until = Time.time + w.seconds; ready = () => Time.time >= until - 1e-4f; }
            else if (body.Current is WaitForSecondsRealtime r) { float until = Time.unscaledTime + r.seconds; ready = () => Time.unscaledTime >= until - 1e-4f; }
            else ready = () => true;
            return true;
        }
    }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
    public class WaitForEndOfFrame { }
}
