// Part of the Unity engine stand-in: what the engine's serializer does to a new component (AddComponent) or
// ScriptableObject (CreateInstance). Its serialized fields (public or [SerializeField], not [NonSerialized])
// that are still null are set: strings to "", arrays and List<T> to empty ones, [Serializable] classes to new
// ones filled the same way; references to engine objects stay null. The stand-ins' own types are left alone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        internal static void Fill(object target, int depth = 0)
        {
            if (depth > 7) return;
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                    if (f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    object value = null;
                    if (ft == typeof(string)) value = "";
                    else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false)
                             && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        value = Activator.CreateInstance(ft);
                        Fill(value, depth + 1);
                    }
                    if (value != null) f.SetValue(target, value);
                }
            }
        }
    }
}
