/*
 * Tracks loaded scenes on a stack whose top is the scene the player is in. Pushing deactivates the
 * current scene's root objects, loads the new scene additively, and makes it active. Popping
 * unloads the top scene and reactivates the one below it. Changing scenes empties the stack and
 * unloads every old scene only after the new one is active. Each operation runs as a coroutine and
 * calls its done action when finished; input is set to None while a push or change is loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnitySceneManagementService : MonoBehaviour, ISceneManagementService
{
    Stack<Scene> stack = new Stack<Scene>();
    List<Scene> scenesToUnload = new List<Scene>();

    /// <summary>
    /// In bootstrap mode the stack starts empty, so the first scene must come from PushScene or
    /// ChangeScene. Otherwise the scene already active becomes the base of the stack.
    /// </summary>
    public void Initialize(bool bootstrapmode)
    {
        if (!bootstrapmode)
        {
            Scene activeScene = SceneManager.GetActiveScene();
            this.stack.Push(activeScene);
            this.ActivateScene(activeScene);
        }
    }

    public void PushScene(string sceneName, Action done)
    {
        StartCoroutine(_PushScene(sceneName, done));
    }

    public void PopScene(Action done)
    {
        StartCoroutine(_PopScene(done));
    }

    public void ChangeScene(string sceneName, Action done)
    {
        StartCoroutine(_ChangeScene(sceneName, done));
    }

    IEnumerator _LoadScene(string sceneName)
    {
        Debug.Log("start loading scene");
        AsyncOperation ao = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        // Activation is held back, and while it is, Unity's load progress stops at 0.9. Dividing
        // by 0.9 maps that to 1; for example, 0.45 becomes 0.5, and the load is allowed to
        // activate only once the full 0.9 is reached.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            float progress = Mathf.Clamp01(ao.progress / 0.9f);

            if (progress >= 1f)
            {
                ao.allowSceneActivation = true;
            }

            yield return null;
        }

        Scene scene = SceneManager.GetSceneByName(sceneName);

        while (!scene.isLoaded)
        {
            yield return null;
        }

        // After the scene reports loaded, five more frames pass before the caller continues.
        var waitFrames = 5;
        Debug.LogFormat("scene is fully loaded, wait for {0} frames", waitFrames);

        while (waitFrames > 0)
        {
            yield return null;
            waitFrames--;
        }

        Debug.Log("delay ended");

    }

    IEnumerator _PushScene(string sceneName, Action done)
    {
        // Pushes a None input state for the duration of the load and pops it once the new scene is
        // active.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

        // deactivate current scene
        if (this.stack.Count > 0)
        {
            Scene currentScene = this.stack.Peek();
            this.DeactivateScene(currentScene);
        }

        yield return _LoadScene(sceneName);

        // new scene is loaded
        Scene scene = SceneManager.GetSceneByName(sceneName);
        this.stack.Push(scene);
        // The new scene becomes Unity's active scene before its objects and SceneController are
        // activated.
        SceneManager.SetActiveScene(scene);
        this.ActivateScene(scene);

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);

        if (done != null)
        {
            done();
        }
    }

    IEnumerator _ChangeScene(string sceneName, Action done)
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

        // The list is shared across calls, so it is cleared first to drop scenes from an earlier
        // change.
        scenesToUnload.Clear();

        // deactivate current scene
        if (this.stack.Count > 0)
        {
            this.DeactivateScene(this.stack.Peek());
        }

        // Every stacked scene is queued for unloading, but only the top one was deactivated above.
        while (this.stack.Count > 0)
        {
            Scene scene = this.stack.Pop();
            scenesToUnload.Add(scene);
        }

        // start loading the next scene
        yield return _LoadScene(sceneName);

        // new scene is loaded
        Scene newScene = SceneManager.GetSceneByName(sceneName);
        this.stack.Push(newScene);
        SceneManager.SetActiveScene(newScene);
        this.ActivateScene(newScene);

        // Old scenes are unloaded only after the new scene is active, so Unity always has a loaded
        // active scene.
        foreach (var scene in this.scenesToUnload)
        {
            SceneManager.UnloadSceneAsync(scene);
        }

        if (done != null)
        {
            done();
        }
    }

    IEnumerator _PopScene(Action done)
    {
        yield return null;

        // Needs at least two scenes on the stack; with only one, Peek on the emptied stack throws
        // InvalidOperationException.
        Scene oldScene = this.stack.Pop();
        Scene newScene = this.stack.Peek();

        this.DeactivateScene(oldScene);
        SceneManager.SetActiveScene(newScene);
        this.ActivateScene(newScene);

        // The unload is started without waiting for it; the done action runs one frame later.
        SceneManager.UnloadSceneAsync(oldScene);

        yield return null;

        if (done != null)
        {
            done();
        }
    }

    /// <summary>
    /// Only root objects are checked for a SceneController, and each one found gets Activate after
    /// its object is set active.
    /// </summary>
    private void ActivateScene(Scene scene)
    {
        var sceneObjects = scene.GetRootGameObjects();
        for (int i = 0; i < sceneObjects.Length; i++)
        {
            sceneObjects[i].SetActive(true);

            SceneController sceneController = sceneObjects[i].GetComponent<SceneController>();

            if (sceneController != null)
            {
                sceneController.Activate();
            }
        }
    }

    /// <summary>
    /// Mirror of ActivateScene: root objects are switched off and any SceneController on them gets
    /// Deactivate.
    /// </summary>
    private void DeactivateScene(Scene scene)
    {
        var sceneObjects = scene.GetRootGameObjects();
        for (int i = 0; i < sceneObjects.Length; i++)
        {
            sceneObjects[i].SetActive(false);

            SceneController sceneController = sceneObjects[i].GetComponent<SceneController>();

            if (sceneController != null)
            {
                sceneController.Deactivate();
            }
        }
    }
}
