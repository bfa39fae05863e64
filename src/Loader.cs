/*
 * Additively loads the Bootstrap scene in two gated stages driven by public flags that Start
 * resets. The first stage waits for isLoadAllowed and then loads with activation held back. The
 * second waits for isActivationAllowed and then lets the scene activate and finish.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Entitas;
using Rewired;
using System.Collections;
using UnityEngine.Events;
using Gardaro.Platforms.Steam;

public class Loader : MonoBehaviour
{
    public bool isLoadAllowed;
    public bool isActivationAllowed;
    AsyncOperation loadAsyncOperation;

    void Start()
    {
        isLoadAllowed = false;
        isActivationAllowed = false;
        StartCoroutine(LoadBootstrap());
    }

    IEnumerator LoadBootstrap()
    {
        while (!isLoadAllowed)
        {
            yield return null;
        }
        loadAsyncOperation = SceneManager.LoadSceneAsync("Bootstrap", LoadSceneMode.Additive);
        loadAsyncOperation.allowSceneActivation = false;
        // While allowSceneActivation is false, Unity stops progress at 0.9, so this loop ends once
        // loading is complete but the scene is not yet active.
        while (loadAsyncOperation.progress < 0.9f)
        {
            yield return null;
        }

        while (!isActivationAllowed)
        {
            yield return null;
        }
        // Releases activation; isDone becomes true only after the scene has been activated.
        loadAsyncOperation.allowSceneActivation = true;
        while (!loadAsyncOperation.isDone)
        {
            yield return null;
        }
        yield return null;
    }
}
