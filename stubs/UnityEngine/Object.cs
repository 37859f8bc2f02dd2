// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour. Components live on GameObjects; the Engine frame loop calls their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId = 1;
        readonly int _id = _nextId++;
        internal bool _destroyed;

        public string name { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return _id; }
        /// <summary>
        /// This stub returns the bare name, where Unity's ToString also gives the type in
        /// parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject._keepOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            var go = original as GameObject;
            if (go != null)
            {
                return go.Clone(null);
            }
            var comp = original as Component;
            if (comp != null)
            {
                var clone = comp.gameObject.Clone(null);
                return clone.GetComponent(comp.GetType());
            }
            return original.CloneAsset();
        }

        internal virtual Object CloneAsset()
        {
            var o = (Object)MemberwiseClone();
            return o;
        }

        /// <summary>
        /// Unity's FindObjectOfType skips components on inactive GameObjects. This loop checks only
        /// the destroyed flag, so it can return a component whose GameObject is inactive.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.liveObjects)
            {
                foreach (var c in go.components)
                {
                    if (c is T && !c._destroyed)
                    {
                        return (T)(object)c;
                    }
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool _keepOnLoad;
        // Set on the inactive root of a Resources prefab template; its copies start active.
        internal bool _isTemplate;
        bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t._gameObject = this;
            components.Add(t);
            Engine.liveObjects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || _destroyed) return false;
                var p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// In this stub only the flag changes. Unity's SetActive also sends OnEnable or OnDisable
        /// to the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Engine.Register(mb);
            }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
            {
                if (c is T && !c._destroyed) return c as T;
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            }
            return null;
        }

        /// <summary>
        /// This stub does not check active state, unlike Unity's GetComponentInChildren, which by
        /// default skips inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return null;
        }

        // Copies the hierarchy, its components' fields and their active states.
        internal GameObject Clone(Transform parent)
        {
            var go = new GameObject(parent == null ? name + "(Clone)" : name);
            go._activeSelf = _activeSelf || _isTemplate;
            var src = transform;
            go.transform.localPosition = src.localPosition;
            go.transform.localScale = src.localScale;
            go.transform.localEulerAngles = src.localEulerAngles;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in components)
            {
                if (c is Transform || c._destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(copy, f.GetValue(c));
                    }
                }
                copy._destroyed = false;
                go.Attach(copy);
            }
            foreach (var child in src.children)
            {
                child.gameObject.Clone(go.transform);
            }
            return go;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }

        public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            // Only parent offsets are added here, so parent rotation and scale are ignored;
            // Unity's world position includes both.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public Transform root
        {
            get
            {
                var t = this;
                while (t._parent != null) t = t._parent;
                return t;
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = pos;
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            var cur = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in cur.children)
                {
                    if (c.gameObject.name == part) { found = c; break; }
                }
                if (found == null) return null;
                cur = found;
            }
            return cur;
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled in this stub sends no OnEnable or OnDisable message, as Unity's setter
        /// does.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
    }
}
