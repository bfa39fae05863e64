// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data object outside any scene; made by
// CreateInstance (or Instantiate), which sends it Awake and OnEnable as the engine does; CreateInstance first
// fills its serialized fields (SerializedFields).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            SerializedFields.Fill(so);
            EngineLoop.Created(so);
            return so;
        }
    }
}
