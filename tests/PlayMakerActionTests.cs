using System.Linq;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class PlayMakerActionTests
{
    /// <summary>
    /// Enters a one-action state of the machine on the object, as the machine does when its graph
    /// (an editor-made asset, absent here) moves to that state.
    /// </summary>
    static void Enter(GameObject owner, FsmStateAction action)
    {
        var fsm = owner.AddComponent<PlayMakerFSM>().Fsm;
        action.Init(new FsmState(fsm, "State", new[] { action }));
        action.Entered = true;
        action.OnEnter();
    }

    [Fact]
    public void AKeyGivenByAQuestsMachineIsObtainedAndRecordedForUndo()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        GameStateUndo.Clear();
        var gameState = Contexts.sharedInstance.gameState;
        var key = ScriptableObject.CreateInstance<KeyID>();
        // What InitializeGameStateSystem makes for every key of the key database.
        gameState.CreateEntity().AddKeyID(key);

        var quest = new GameObject("Quest");
        quest.SetActive(false);
        quest.AddComponent<QuestController>();
        Enter(quest, new GameStateAddKey { keyIDObject = new FsmObject { Value = key } });

        Assert.True(gameState.GetEntityWithKeyID(key).isObtained);
        Assert.IsType<GameStateAddKeyChange>(Assert.Single(GameStateUndo.Changes));

        // Saving reverts the recorded changes and applies them again.
        GameStateUndo.RevertAll();
        Assert.False(gameState.GetEntityWithKeyID(key).isObtained);
        GameStateUndo.Clear();
    }

    [Fact]
    public void AWaitThatTakesControlPausesUntilItsTimeHasPassedThenGivesControlBack()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var owner = new GameObject("Cutscene");
        owner.SetActive(false);
        var wait = new TimeWaitForSeconds { time = 1f, removePlayerControl = true };
        Enter(owner, wait);

        InputStateCommand[] Input() => contexts.input.GetEntities(InputMatcher.InputStateCommand).Select(e => e.inputStateCommand.value).ToArray();
        PauseCommand[] Pause() => contexts.gameState.GetEntities(GameStateMatcher.PauseCommand).Select(e => e.pauseCommand.command).ToArray();
        Assert.Equal(new[] { InputStateCommand.Push }, Input());
        Assert.Equal(new[] { PauseCommand.Pause }, Pause());

        // Three quarters of the time: still waiting.
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Frame(0.25f);
            wait.OnUpdate();
        }
        Assert.Single(Input());

        EngineLoop.Frame(0.25f);
        wait.OnUpdate();
        Assert.Equal(new[] { InputStateCommand.Push, InputStateCommand.Pop }, Input().OrderBy(c => c));
        Assert.Equal(new[] { PauseCommand.Pause, PauseCommand.Unpause }, Pause().OrderBy(c => c));
    }
}
