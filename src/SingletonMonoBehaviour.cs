/*
 * Lazy singleton base. The first read of Instance finds an existing T in the scene or creates a
 * new GameObject named after T and marks it DontDestroyOnLoad. It then runs Initialize once.
 * Subclasses override Initialize for setup.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if ( m_instance == null )
            {
                m_instance = GameObject.FindObjectOfType<T>();
                if ( m_instance == null )
                {
                    GameObject go = new GameObject( typeof( T ).Name );
                    m_instance = go.AddComponent<T>();
                    GameObject.DontDestroyOnLoad( go );
                }
                // The flag lives on the instance, so Initialize runs once per instance even if the
                // cache is looked up again.
                if ( !m_instance.initialized )
                {
                    m_instance.Initialize();
                    m_instance.initialized = true;
                }
            }
            return m_instance;
        }
    }

    protected bool initialized
    {
        get;
        set;
    }
    protected virtual void Initialize()
    { }
}
