// Part of the Unity engine stand-in: what Object.Instantiate does. It copies a GameObject with its children
// and components, their serialized fields (public or [SerializeField]; every field of the engine's own
// types), arrays, lists and [Serializable] classes by value, references into the copied hierarchy
// pointing at the copies; then the copy is placed and, if active, sent Awake / OnEnable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class ObjectCopier
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Copy(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CopyAsset(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);

            Transform t = copy.transform, s = source.transform;
            EngineLoop.Register(copy, parent != null ? parent.root.gameObject.m_Scene : SceneManagement.SceneManager.ActiveHandle);
            foreach (GameObject g in EngineLoop.Tree(copy))
                if (g != copy) EngineLoop.Register(g, copy.m_Scene);
            if (position.HasValue)
            {
                t.localPosition = position.Value;
                t.localRotation = rotation.Value;
                if (parent != null) t.SetParent(parent, true);
            }
            else if (parent != null)
            {
                // the local values were copied; keep the original's world placement if asked
                t.localPosition = s.position;
                t.localRotation = s.rotation;
                t.localScale = s.lossyScale;
                if (worldSpace) t.SetParent(parent, true);
                else
                {
                    t.localPosition = s.localPosition;
                    t.localRotation = s.localRotation;
                    t.localScale = s.localScale;
                    t.SetParent(parent, false);
                }
            }
            else
            {
                t.localPosition = s.position;
                t.localRotation = s.rotation;
                t.localScale = s.localScale;
            }
            EngineLoop.RefreshTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform && !(c is RectTransform))
                {
                    map[c] = copy.transform;
                    continue;
                }
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                EngineLoop.Attach(copy, cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject cg = CopyTree(child.m_GameObject, map);
                cg.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(cg.transform);
            }
            return copy;
        }

        static Object CopyAsset(Object original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            map[original] = copy;
            CopyFields(original, copy, map, 0);
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject so) EngineLoop.Created(so);
            return copy;
        }

        static bool IsEngineType(Type t) { return EngineLoop.IsEngineType(t); }

        /// <summary>The fields the engine would serialize: all of its own types' fields, else public or [SerializeField], not [NonSerialized], readonly or static.</summary>
        static FieldInfo[] Fields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                        if (!IsEngineType(t) && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        list.Add(f);
                    }
                }
                return fieldCache[type] = list.ToArray();
            }
        }

        static readonly object Skip = new object();

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = CloneValue(f.GetValue(from), f.FieldType, map, depth + 1);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        /// <summary>The copy of a serialized value; Skip for what the engine does not serialize (the copy keeps its own).</summary>
        static object CloneValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a [Serializable] class type gives Skip, so the copy keeps what its
            // constructor set, which may be null; Unity's serializer keeps no nulls for such
            // classes and gives the clone a new instance.
            if (value == null) return typeof(Object).IsAssignableFrom(declared) || declared == typeof(string) ? null : Skip;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || (type.IsValueType && IsEngineType(type)))
                return value;
            if (depth > 10) return Skip;
            if (value is Array array && array.Rank == 1)
            {
                Type element = type.GetElementType();
                var copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object v = CloneValue(array.GetValue(i), element, map, depth + 1);
                    // One element that gives Skip, such as a null entry of a [Serializable] class
                    // type, leaves the whole array uncopied (lists below likewise), so the copy
                    // keeps its own; Unity would copy the collection and put a new instance in
                    // that slot.
                    if (v == Skip) return Skip;
                    copy.SetValue(v, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object v = CloneValue(item, element, map, depth + 1);
                    if (v == Skip) return Skip;
                    copy.Add(v);
                }
                return copy;
            }
            if (type.Assembly == typeof(object).Assembly || type.IsGenericType || !type.IsDefined(typeof(SerializableAttribute), false))
                return Skip;
            object clone = type.IsValueType ? RuntimeHelpers.GetObjectValue(value) : CreateLike(type);
            CopyFields(value, clone, map, depth);
            return clone;
        }

        static object CreateLike(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(type); }
        }
    }
}
