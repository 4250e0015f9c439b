// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity delays destruction to the end of the frame and also destroys components. This stub
        /// destroys only GameObjects, at once, and ignores any other object.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) g.DestroyNow();
        }

        /// <summary>Keeps the object across scene loads; a scene load here (MgrLoadScene) destroys only the scene it built.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>A new copy of a view loaded by Resources.Load.</summary>
        public static GameObject Instantiate(GameObject original) => Views.Build(original.view);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Newtonsoft.Json.Linq.JObject view;
        internal bool active = true;

        public GameObject(string name = "New Game Object") : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) PlayerLoop.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity also calls OnEnable and OnDisable on SetActive. This stub calls only Awake, and
        /// only for components that have not yet been awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) AwakeTree();
        }

        internal void AwakeTree()
        {
            foreach (var c in components.ToArray()) Awake(c);
            foreach (var t in transform.children.ToArray())
                if (t.gameObject.active) t.gameObject.AwakeTree();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Awake(c);
            return c;
        }

        static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            PlayerLoop.Call(c, "Awake");
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
            c.destroyed = true;
            if (c.awoken) PlayerLoop.Call(c, "OnDestroy");
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (var t in transform.children.ToArray()) t.gameObject.DestroyNow();
            destroyed = true;
            foreach (var c in components.ToArray()) RemoveComponent(c);
            if (transform.parent is null) PlayerLoop.roots.Remove(this);
            else transform.parent.children.Remove(transform);
        }

        /// <summary>Calls the method on every component of this object, public or private; one argument at most.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity sends no messages to inactive objects. This stub calls the receivers whether
            // or not the object is active.
            bool received = false;
            foreach (var c in components.ToArray())
            {
                var m = PlayerLoop.FindMethod(c.GetType(), methodName, value);
                if (m == null || c.destroyed) continue;
                received = true;
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
                PlayerLoop.Guard(() => m.Invoke(c, args));
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            // Unity passes the value unchanged. This stub also parses a string into an enum
            // parameter by its name.
            return type.IsEnum ? Enum.Parse(type, value.ToString()) : value;
        }

        /// <summary>The active object at a path of names from a scene root, as "Root/Child/Grandchild".</summary>
        public static GameObject Find(string path)
        {
            // In Unity, a name without '/' matches an object at any depth. Here it matches only an
            // active scene root.
            var names = path.Trim('/').Split('/');
            var root = PlayerLoop.roots.FirstOrDefault(g => g.name == names[0] && g.activeInHierarchy);
            var t = root?.transform;
            for (int i = 1; t != null && i < names.Length; i++) t = t.Find(names[i]);
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            if (_parent is null)
                PlayerLoop.roots.Remove(gameObject);
            else
                _parent.children.Remove(this);
            _parent = p;
            if (p is null)
                PlayerLoop.roots.Add(gameObject);
            else
                p.children.Add(this);
            if (gameObject.activeInHierarchy) gameObject.AwakeTree();
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == n)) == null) return null;
            return t;
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
    }

    public sealed class Coroutine { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Unity's AsyncOperation also has progress and a completed event. This stub offers only
    /// isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool done;
        public bool isDone => done;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
