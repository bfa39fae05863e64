using UnityEngine;

/// <summary>
/// A settings asset with one shared instance. The asset must sit in a Resources folder, named
/// exactly as its type; it is loaded on the first Instance access and kept.
/// </summary>
public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load<T>(typeof(T).Name);
                if (instance == null)
                    throw new System.Exception("SingletonScriptableObject could not load " + typeof(T).Name + ".");
            }
            return instance;
        }
    }
}
