// Stand-in for UnityEngine.SceneManagement.Scene and LoadSceneMode (Unity engine): a handle to a loaded
// scene (its name, build index, state and root objects) kept by SceneManager.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        public int handle => m_Handle;
        SceneManager.SceneData Data => SceneManager.Find(m_Handle);

        public string name => Data?.name;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data?.isLoaded ?? false;
        public bool IsValid() { return Data != null; }

        /// <summary>
        /// This stub returns the matching roots of any scene, and none for an invalid handle, where
        /// Unity throws an ArgumentException for a scene that is not loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (GameObject go in EngineLoop.LiveGameObjects())
                if (go.transform.parent == null && go.m_Scene == m_Handle) roots.Add(go);
            return roots.ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }
}
