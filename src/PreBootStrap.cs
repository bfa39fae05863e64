/*
 * Sets stack-trace logging per log level on Awake, then activates the assigned scene object and
 * deactivates its own GameObject. OnSceneLoaded and UnloadPreBootstrap form a second path. When a
 * scene named Bootstrap loads, the handler unsubscribes itself and starts a coroutine. That
 * coroutine unloads the PreBootstrap scene if it is loaded and then performs the same activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using Gardaro.Platforms.Steam;
using System.Collections;

public class PreBootStrap : MonoBehaviour
{
    // Public fields populated within the editor.
    [HideInInspector]
    public GameObject bootStrap;
    public GameObject scene;
    public SplashScene splashScene;

    // MonoBehaviour Handler
    void Awake()
    {
        // Plain logs carry no stack trace, warnings carry only script frames, and errors carry the
        // full trace.
        Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
        Application.SetStackTraceLogType(LogType.Warning, StackTraceLogType.ScriptOnly);
        Application.SetStackTraceLogType(LogType.Error, StackTraceLogType.Full);

        BootstrapStart();
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Debug.Log(string.Format("[GA_DEBUG]:PreBootStrap.OnSceneLoaded({0})", scene.name));

        if ("Bootstrap".Equals(scene.name))
        {
            // Unsubscribing before starting the coroutine means a later load of Bootstrap does not
            // start a second unload.
            SceneManager.sceneLoaded -= OnSceneLoaded;
            StartCoroutine(UnloadPreBootstrap());
        }
    }
    IEnumerator UnloadPreBootstrap()
    {
        Scene preBootstrap = SceneManager.GetSceneByName("PreBootstrap");
        // IsValid is false when no loaded scene has that name; the unload is then skipped and
        // activation follows at once.
        bool isPreBootstrapValid = preBootstrap.IsValid();
        Debug.Log(string.Format("[GA_DEBUG]:PreBootStrap.UnloadPreBootstrap() valid={0}", isPreBootstrapValid));
        if (isPreBootstrapValid)
        {
            AsyncOperation unloadAsyncOperation = SceneManager.UnloadSceneAsync(preBootstrap);
            while (!unloadAsyncOperation.isDone)
            {
                yield return null;
            }
        }
        BootstrapStart();
        yield return null;
    }

    #region Initialization

    void BootstrapStart()
    {
        Debug.Log("[GA_DEBUG]:PreBootStrap.BootstrapStart()");
        // Activates the scene object first, because deactivating this GameObject next stops this
        // component's coroutines.
        scene.SetActive(true);
        gameObject.SetActive(false);
    }

    #endregion
}
