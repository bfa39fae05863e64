/*
 * Pushes a cave over the overworld from the first quest and checks the round trip: the cave
 * becomes the active scene while the overworld stays loaded but inactive, then the cave's script
 * pops it, which unloads the cave and brings the overworld back with the cat at the cave's spawn
 * point, world input, the fade cleared and the game systems still running.
 */
using System.Collections.Generic;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FrameworkSystemsTests
{
    [Fact]
    public void AQuestPushesACaveOverTheSleepingOverworldAndTheCavesScriptPopsBackOnceTheCaveIsShown()
    {
        using var game = new GameFixture();
        var cave = BootFixture.Scene("Cave");
        // The cave scene: a script that pops the scene once it has faded in, and the scene's
        // controller with the heroes' spawn points.
        game.Boot.SceneContent["Cave"] = () =>
        {
            var script = BootFixture.Child(null, "Script");
            Fsm fsm = script.AddComponent<PlayMakerFSM>().Fsm;
            BootFixture.Get<List<FsmState>>(fsm, "states").Add(new FsmState(fsm, "OnSceneEnterEnded", new FsmStateAction[] { new ScenePopScene { transitionData = game.Boot.Transition } }));
            script.AddComponent<ScriptController>();
            var root = BootFixture.Child(null, "Cave");
            root.SetActive(false);
            var controller = BootFixture.Wired(root.AddComponent<SceneController>());
            BootFixture.Set(controller, "sceneData", cave);
            BootFixture.Get<Transform>(controller, "p1SpawnPoint").position = new Vector3(5f, 5f, 0f);
            root.SetActive(true);
        };
        game.FirstQuestStartsWith(new ScenePushScene { scene = cave, transitionData = game.Boot.Transition });
        game.Start();

        Assert.True(BootFixture.RunUntil(() => SceneManager.GetActiveScene().name == "Cave"));
        // The overworld's root is switched off under the cave, yet its scene stays loaded.
        Assert.False(game.Scene.activeSelf);
        Assert.True(SceneManager.GetSceneByName("MainOverworld").isLoaded);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("MainOverworld")));

        Assert.False(SceneManager.GetSceneByName("Cave").IsValid());
        Assert.True(game.Scene.activeSelf);
        // After the pop the cat stands at the cave controller's spawn point set above, (5, 5, 0),
        // not at the overworld's own spawn point.
        Assert.Equal(new Vector3(5f, 5f, 0f), GameFixture.Cat.position.value);
        Assert.Equal(InputState.World, Contexts.sharedInstance.input.inputState.value);
        var fade = ((PC2DCameraService)Contexts.sharedInstance.framework.cameraService.value).transitionCanvas;
        // The fade canvas ends fully clear and switched off.
        Assert.Equal((0f, false), (fade.alpha, fade.gameObject.activeSelf));
        Assert.True(Bootstrap.AreGameSystemsStarted());
        Assert.Empty(BootFixture.Exceptions);
    }
}
