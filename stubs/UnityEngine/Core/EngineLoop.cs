// Stand-in for the Unity engine's player loop (Unity engine): the driver that the start program and the
// tests call. It keeps the live objects, sends the engine's messages by name (private ones too) as
// components appear, activate, update and go away, runs the coroutines, advances Time, carries out
// Destroy at the end of the frame, and holds the input state that Input answers from.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        public const float DefaultDeltaTime = 1f / 60f;

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAccumulator;

        /// <summary>True once Quit has run (Application.Quit calls it): the start program stops its loop.</summary>
        public static bool HasQuit { get; private set; }

        // ---- frames ----

        public static void Frame() { Frame(DefaultDeltaTime); }

        /// <summary>Runs one frame of deltaSeconds (unscaled): Start, FixedUpdate steps, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame(float deltaSeconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaSeconds;
            Time.deltaTime = deltaSeconds * Time.timeScale;
            Time.unscaledTime += deltaSeconds;
            Time.realtimeSinceStartup += deltaSeconds;
            Time.time += Time.deltaTime;

            SceneManagement.SceneManager.StepOperations();
            RunStarts();

            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    SendToStarted("FixedUpdate");
                    ResumeCoroutines(Coroutine.Phase.Fixed);
                }
                finally { Time.inFixedStep = false; }
            }

            SendToStarted("Update");
            ResumeCoroutines(Coroutine.Phase.Update);
            SendToStarted("LateUpdate");
            ResumeCoroutines(Coroutine.Phase.EndOfFrame);
            DestroyDue();
            Input.EndFrame();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>OnApplicationQuit to every live MonoBehaviour, then Application.quitting.</summary>
        public static void Quit()
        {
            if (HasQuit) return;
            HasQuit = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken) Send(mb, "OnApplicationQuit");
            Application.RaiseQuitting();
        }

        /// <summary>Destroys every object (without messages) and clears scenes, time, PlayerPrefs, input, registered Resources, the screen and cursor settings and the engine's events.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            foreach (ScriptableObject so in scriptables) so.m_Destroyed = true;
            gameObjects.Clear();
            behaviours.Clear();
            scriptables.Clear();
            pendingStart.Clear();
            pendingDestroy.Clear();
            Coroutine.Running.Clear();
            fixedAccumulator = 0f;
            HasQuit = false;
            Time.frameCount = 0;
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Application.Reset();
            Physics2D.Reset();
            Resources.Clear();
            Screen.Reset();
        }

        // ---- input state that Input answers from ----

        public static void SetKey(KeyCode key, bool pressed) { Input.SetKey(key, pressed); }
        public static void SetMouseButton(int button, bool pressed) { Input.SetMouseButton(button, pressed); }
        public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches ?? new Touch[0]; }
        public static void SetAxis(string axisName, float value) { Input.SetAxis(axisName, value); }

        /// <summary>Calls the message (e.g. OnTriggerEnter2D, an animation event) on every MonoBehaviour of the object, as the engine does.</summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (Component c in target.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Send(mb, message, args);
        }
    }
}
