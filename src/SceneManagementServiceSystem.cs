/*
 * Runs scene changes as camera-covered transitions, driven by SceneCommand entities on the
 * framework context. Its handler runs as soon as a command entity joins the group, stores the
 * command and target scene in fields, and destroys the entity. Change, Push and Pop then block
 * input, start the camera exit, and once it finishes load the scene and start the camera enter.
 * Every phase is recorded in start and end flags on the unique scene transition entity. The fields
 * keep a single previous scene, so a Push followed by a Pop returns one level only.
 */
using System;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

public class SceneManagementServiceSystem : IInitializeSystem
{
    private FrameworkContext frameworkContext;
    private IGroup<FrameworkEntity> sceneCommands;
    private ISceneManagementService sceneManagementService;
    private ICameraService cameraService;

    public SceneManagementServiceSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        sceneCommands = frameworkContext.GetGroup(FrameworkMatcher.SceneCommand);
        // Subscribing in the constructor means commands are handled immediately when created, not
        // on a later frame; Change, Push and Pop still require Initialize to have run, since they
        // use cameraService and the transition entity.
        sceneCommands.OnEntityAdded += OnSceneCommandAdded;
    }

    public void Initialize()
    {
        sceneManagementService = frameworkContext.sceneManagementService.value;
        cameraService = frameworkContext.cameraService.value;
        // Creates the unique transition entity that every later phase flag is written to, with
        // progress starting at 0.
        Contexts.sharedInstance.framework.SetSceneTransition(0);
    }

    private SceneData scene;
    private SceneData prevScene;
    /// <summary>
    /// Read again in OnTransitionExitEnded, so that callback acts on whichever command was recorded
    /// most recently.
    /// </summary>
    private SceneCommand command;
    private CameraTransitionData transition;

    private void OnSceneCommandAdded(IGroup<FrameworkEntity> group, FrameworkEntity entity, int index, IComponent component)
    {
        command = entity.sceneCommand.sceneCommand;
        switch (command)
        {
            case SceneCommand.Bootstrap:
                // Bootstrap only records the current scene, with no transition, so that a later
                // Push can save it as prevScene.
                scene = entity.sceneCommand.sceneData;
                break;
            case SceneCommand.Change:
                OnChangeSceneCommandAdded(entity);
                break;
            case SceneCommand.Push:
                OnPushSceneCommandAdded(entity);
                break;
            case SceneCommand.Pop:
                OnPopSceneCommandAdded(entity);
                break;
            case SceneCommand.Reset:
                OnResetSceneCommandAdded(entity);
                break;
        }

        // Destroyed once handled, so command entities do not build up in the context.
        entity.Destroy();
    }

    private void OnChangeSceneCommandAdded(FrameworkEntity entity)
    {
        // Change discards any saved previous scene, so a later Reset does nothing and a Pop gets a
        // null scene.
        prevScene = null;
        scene = entity.sceneCommand.sceneData;
        transition = entity.sceneCommand.cameraTransitionData;
        TransitionExit();
    }

    private void OnPushSceneCommandAdded(FrameworkEntity entity)
    {
        // Only one level is kept: a second Push overwrites the scene saved by the first.
        prevScene = scene;
        scene = entity.sceneCommand.sceneData;
        transition = entity.sceneCommand.cameraTransitionData;
        TransitionExit();
    }

    private void OnPopSceneCommandAdded(FrameworkEntity entity)
    {
        // The scene manager's PopScene does not take a scene name, so scene is only bookkeeping
        // for the next command.
        scene = prevScene;
        prevScene = null;
        transition = entity.sceneCommand.cameraTransitionData;
        TransitionExit();

    }

    private void OnResetSceneCommandAdded(FrameworkEntity entity)
    {
        // Returns to the pushed-from scene at once, with no camera transition, input block or
        // phase flags; with no saved scene it does nothing.
        if (prevScene != null)
        {
            scene = prevScene;
            prevScene = null;

            sceneManagementService.PopScene(null);
            // Popped together with the scene, matching the grid state pushed in
            // OnTransitionExitEnded for Push.
            Contexts.sharedInstance.worldGrid.CreatePopGridStateCommand();
        }
    }

    private void TransitionExit()
    {
        // Blocks input for the exit phase; the matching Pop is in OnTransitionExitEnded.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
        ResetSceneTransitionProgress();
        // OnTransitionExitEnded continues the sequence only after the camera reports that the exit
        // has finished.
        cameraService.TransitionExit(transition, OnTransitionExitEnded, withLoadingAnimation: true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted = true;
    }

    private void OnTransitionExitEnded()
    {
        // Forces a full garbage collection between the end of the exit transition and the scene
        // load.
        GC.Collect();

        switch (command)
        {
            case SceneCommand.Change:
                sceneManagementService.ChangeScene(scene.sceneName, TransitionEnter);                  
                break;
            case SceneCommand.Push:
                sceneManagementService.PushScene(scene.sceneName, TransitionEnter);
                // The grid state is pushed alongside the scene so that Pop and Reset can later
                // restore it.
                Contexts.sharedInstance.worldGrid.CreatePushGridStateCommand();
                break;
            case SceneCommand.Pop:
                sceneManagementService.PopScene(TransitionEnter);
                Contexts.sharedInstance.worldGrid.CreatePopGridStateCommand();
                break;
        }

        // Input is restored right after the scene call is made, without waiting for
        // TransitionEnter.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitEnded = true;
    }

    private void TransitionEnter()
    {
        // Remove old triggers
        var triggers = Contexts.sharedInstance.game.GetEntities(GameMatcher.Trigger);
        foreach (var triggerEntity in triggers)
        {
            // GetEntities returns an array snapshot, so destroying entities inside the loop does
            // not disturb iteration; each trigger value is reset before its entity goes.
            triggerEntity.trigger.value.Reset();
            triggerEntity.Destroy();
        }

        // Also clears the exit flags set moments before, so during the enter phase only
        // isTransitionEnterStarted is true.
        ResetSceneTransitionProgress();
		cameraService.TransitionEnter(transition, OnTransitionEnterEnded);
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterStarted = true;
    }

    private void OnTransitionEnterEnded()
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterEnded = true;
    }

    private void ResetSceneTransitionProgress()
    {
        // Zeroes progress and all four phase flags so that each phase starts from a known state.
        Contexts.sharedInstance.framework.sceneTransition.progress = 0f;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted = false;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitEnded = false;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterStarted = false;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterEnded = false;
    }
}
