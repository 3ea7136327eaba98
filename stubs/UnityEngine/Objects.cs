// Stand-in for the Unity engine (UnityEngine): objects, the hierarchy, components and their
// messages. A plain host that runs the game's scripts the way Unity does; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and is false as a bool.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        static bool Alive(Object o) => o is object && !o.destroyed;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // The first active and enabled component of the type.
        public static Object FindObjectOfType(Type type) => Engine.behaviours.Find(b => b.on && type.IsInstanceOfType(b));

        /// <summary>
        /// Only a GameObject can be destroyed in this stub: a component fails the cast and throws,
        /// whereas Unity destroys just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((GameObject)obj, t);
        public static void DontDestroyOnLoad(Object target) =>
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
    }

    public class GameObject : Object
    {
        internal GameObject parentObj;
        internal readonly List<GameObject> children = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (parentObj == null || parentObj.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // UI objects get a RectTransform as their transform.
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(typeof(T)) && !(transform is RectTransform))
            {
                components.Remove(transform);
                transform = Attach(new RectTransform());
            }
            T c = Attach(new T());
            if (c is Behaviour b)
            {
                Engine.behaviours.Add(b);
                b.Refresh();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Subtree())
                if (g.activeInHierarchy) found.AddRange(g.components.FindAll(c => c is T).ConvertAll(c => (T)(object)c));
            return found.ToArray();
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal List<GameObject> Subtree()
        {
            List<GameObject> all = new List<GameObject> { this };
            foreach (GameObject child in children) all.AddRange(child.Subtree());
            return all;
        }

        // Sends Awake, OnEnable and OnDisable wherever this object's change of state calls for them.
        internal void Refresh()
        {
            foreach (GameObject g in Subtree())
                foreach (Component c in g.components.ToArray())
                    (c as Behaviour)?.Refresh();
        }

        internal void SetParent(GameObject p)
        {
            parentObj?.children.Remove(this);
            parentObj = p;
            p?.children.Add(this);
            Refresh();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field in this stub, not tied to the parent: moving or reparenting leaves a
        /// child's position unchanged, unlike Unity's world position.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => gameObject.parentObj?.transform;
            set => gameObject.SetParent(value?.gameObject);
        }
        public Transform GetChild(int index) => gameObject.children[index].transform;

        // Finds a descendant by its path of names ("a/b"), inactive ones too.
        public Transform Find(string path)
        {
            GameObject g = gameObject;
            foreach (string part in path.Split('/'))
            {
                g = g.children.Find(c => c.name == part);
                if (g == null) return null;
            }
            return g.transform;
        }
    }

    public class RectTransform : Transform
    {
        // The stand-in's own: the rect's size and pivot, set by the host.
        public Vector3 size;
        public Vector3 pivot = new Vector3(0.5f, 0.5f, 0);

        // Bottom-left first, then clockwise, relative to the pivot.
        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            float left = -pivot.x * size.x, bottom = -pivot.y * size.y;
            fourCornersArray[0] = new Vector3(left, bottom, 0);
            fourCornersArray[1] = new Vector3(left, bottom + size.y, 0);
            fourCornersArray[2] = new Vector3(left + size.x, bottom + size.y, 0);
            fourCornersArray[3] = new Vector3(left + size.x, bottom, 0);
        }
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        bool isEnabled = true;
        internal bool awoken, on, started;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Refresh(); }
        }

        internal void Refresh()
        {
            if (Engine.building) return;
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                Send("Awake");
            }
            bool want = isEnabled && gameObject.activeInHierarchy;
            if (want == on) return;
            on = want;
            Send(want ? "OnEnable" : "OnDisable");
            if (!gameObject.activeInHierarchy) Engine.routines.RemoveAll(r => r.owner == this);
        }

        // Calls a message by name, private or public; like Unity, logs what it throws.
        internal object Send(string message)
        {
            (Type, string) key = (GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
                messages[key] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                return m?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Pending(this, methodName, time, repeatRate));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        /// <summary>
        /// Returns nothing in this stub, whereas Unity returns a Coroutine object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, it = routine });
        public static void print(object message) => Debug.Log(message);
    }
}
