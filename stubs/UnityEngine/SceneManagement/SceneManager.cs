// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine). Scenes are editor assets that src
// does not hold: loading one makes a named scene with no objects, over a frame (LoadScene) or a few
// (LoadSceneAsync), and raises sceneLoaded. New objects go into the active scene; DontDestroyOnLoad
// objects into a scene of their own that no load unloads.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal sealed class SceneData
        {
            public int handle;
            public string name;
            public int buildIndex;
            public bool isLoaded;
        }

        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<string> buildNames = new List<string>();
        /// <summary>
        /// This stub runs queued operations strictly in the order they were added and never reads
        /// their priority, whereas Unity uses AsyncOperation.priority to order pending asynchronous
        /// operations.
        /// </summary>
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        static int nextHandle = 1;
        static int activeHandle;
        static SceneData dontDestroyOnLoad;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { Reset(); }

        internal static int ActiveHandle => activeHandle;

        internal static int DontDestroyOnLoadHandle
        {
            get
            {
                if (dontDestroyOnLoad == null)
                {
                    dontDestroyOnLoad = new SceneData { handle = nextHandle++, name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
                }
                return dontDestroyOnLoad.handle;
            }
        }

        internal static SceneData Find(int handle)
        {
            if (dontDestroyOnLoad != null && dontDestroyOnLoad.handle == handle) return dontDestroyOnLoad;
            foreach (SceneData s in scenes)
                if (s.handle == handle) return s;
            return null;
        }

        /// <summary>Back to one empty, untitled scene; no operations, no listeners.</summary>
        internal static void Reset()
        {
            scenes.Clear();
            operations.Clear();
            dontDestroyOnLoad = null;
            sceneLoaded = null;
            var first = new SceneData { handle = nextHandle++, name = "Untitled", buildIndex = -1, isLoaded = true };
            scenes.Add(first);
            activeHandle = first.handle;
        }

        public static Scene GetActiveScene() { return new Scene(activeHandle); }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = Find(scene.handle);
            if (data == null || !data.isLoaded || data == dontDestroyOnLoad) return false;
            activeHandle = data.handle;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneData s in scenes)
                if (s.name == name) return new Scene(s.handle);
            return new Scene(0);
        }

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Queue(new AsyncOperation(1, () => Load(sceneName, mode)));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Queue(new AsyncOperation(3, () => Load(sceneName, mode)));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            SceneData data = Find(scene.handle);
            if (data == null || data == dontDestroyOnLoad || scenes.Count < 2) return null;
            return Queue(new AsyncOperation(1, () => Unload(data)));
        }

        static AsyncOperation Queue(AsyncOperation op)
        {
            operations.Add(op);
            return op;
        }

        /// <summary>Each frame, moves the operations on, one at a time in order, as the engine does.</summary>
        internal static void StepOperations()
        {
            if (operations.Count == 0) return;
            AsyncOperation op = operations[0];
            if (op.Step()) operations.Remove(op);
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (SceneData old in scenes.ToArray()) Unload(old);
            // Any name loads in this stub: a name not seen before is appended and given the next
            // build index, whereas Unity refuses to load a scene that is not in the build settings
            // and logs an error.
            int index = buildNames.IndexOf(sceneName);
            if (index < 0) { buildNames.Add(sceneName); index = buildNames.Count - 1; }
            var data = new SceneData { handle = nextHandle++, name = sceneName, buildIndex = index, isLoaded = true };
            scenes.Add(data);
            if (mode == LoadSceneMode.Single) activeHandle = data.handle;
            sceneLoaded?.Invoke(new Scene(data.handle), mode);
        }

        /// <summary>
        /// This stub raises no event when a scene is unloaded, unlike Unity, which raises
        /// SceneManager.sceneUnloaded.
        /// </summary>
        static void Unload(SceneData data)
        {
            foreach (GameObject root in new Scene(data.handle).GetRootGameObjects()) EngineLoop.DestroyNow(root);
            data.isLoaded = false;
            scenes.Remove(data);
            if (activeHandle == data.handle && scenes.Count > 0) activeHandle = scenes[0].handle;
        }
    }
}
