// Stand-in for UnityEngine.GameObject (Unity engine): a named, layered, tagged holder of components in a
// scene; activating it sends the engine's messages to its components (EngineLoop).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal int m_Scene;
        [NonSerialized] internal bool m_ActiveSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (register) EngineLoop.Register(this, SceneManagement.SceneManager.ActiveHandle);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept as the layer here; Unity accepts only layers 0 to 31 and logs an error
        /// for other values.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag here; Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public SceneManagement.Scene scene => new SceneManagement.Scene(transform.root.gameObject.m_Scene);

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            m_ActiveSelf = value;
            EngineLoop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType) { return EngineLoop.AddComponent(this, componentType); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
                if (c is T t) results.Add(t);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in EngineLoop.Tree(this))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is T t) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (GameObject go in EngineLoop.Tree(this))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is T t) results.Add(t);
            }
        }

        /// <summary>
        /// Parents are searched whether active or not; Unity's GetComponentInParent without
        /// includeInactive returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
                foreach (Component c in t.m_GameObject.m_Components)
                    if (c is T found) list.Add(found);
            }
            return list.ToArray();
        }

        /// <summary>The active object with this name, or at this path of names ("a/b").</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineLoop.LiveGameObjects())
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = path.Length - 2; i >= 0 && match; i--)
                {
                    t = t.m_Parent;
                    match = t != null && t.name == path[i];
                }
                if (match && (!name.StartsWith("/") || t.m_Parent == null)) return go;
            }
            return null;
        }
    }
}
