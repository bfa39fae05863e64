// Stand-in for UnityEngine.Object (Unity engine): the base of everything the engine holds. A destroyed
// object compares equal to null; Instantiate copies (see ObjectCopier), Destroy is carried out at the
// end of the frame (EngineLoop), Find* look through the live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { var c = this as Component; return c != null ? c.gameObject?.name : m_Name; }
            set { var c = this as Component; if (c != null) c.gameObject.name = value; else m_Name = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && m_Destroyed;
        }

        /// <summary>
        /// The hash here is the runtime identity hash; Unity returns the object's instance ID.
        /// </summary>
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return (m_Destroyed ? "null" : name) + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCopier.Copy(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return (T)ObjectCopier.Copy(original, parent, instantiateInWorldSpace, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)ObjectCopier.Copy(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)ObjectCopier.Copy(original, parent, true, position, rotation);
        }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            return ObjectCopier.Copy(original, parent, instantiateInWorldSpace, null, null);
        }

        /// <summary>Destroys the object at the end of the frame (or t seconds later).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj)) EngineLoop.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // Only a root object is kept across loads; for one with a parent the engine warns and does nothing.
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go.m_Scene = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            List<Object> live = EngineLoop.FindLive(type);
            return live.Count > 0 ? live[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in EngineLoop.FindLive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineLoop.FindLive(type).ToArray();
        }
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }
}
