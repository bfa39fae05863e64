using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class PlayMakerActionTests
{
    [Fact]
    public void AGatesMachineTakesControlForItsWaitThenGivesItsKeyOnceAndOpensWithoutRecordingItForUndo()
    {
        using var game = new GameFixture();
        var key = BootFixture.Asset<KeyID>("GateKey");
        Resources.Load<KeyDatabase>("KeyDatabase").entries.Add(key);
        GameTrigger gate = null;
        PlayMakerFSM machine = null;
        // The gate's machine, as its editor made it: the cat's arrival starts a wait that takes
        // control; then it asks for the key, gives it if missing, asks again and opens.
        game.SceneObjects.Add(scene =>
        {
            gate = game.Trigger<GameTrigger>("Gate", game.CatSpawn + Vector3.right);
            var hasKey = new GameStateHasKey { keyIDObject = new FsmObject { Value = key }, yesEvent = FsmEvent.GetFsmEvent("YES"), noEvent = FsmEvent.GetFsmEvent("NO") };
            machine = GameFixture.Graph(gate.gameObject.AddComponent<PlayMakerFSM>(),
                GameFixture.State("Closed", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = gate, triggerEntered = FsmEvent.GetFsmEvent("ARRIVED") } }, "ARRIVED>Wait"),
                GameFixture.State("Wait", new FsmStateAction[] { new TimeWaitForSeconds { time = 1f, removePlayerControl = true } }, "FINISHED>Ask"),
                GameFixture.State("Ask", new FsmStateAction[] { hasKey }, "YES>Open", "NO>Give"),
                GameFixture.State("Give", new FsmStateAction[] { new GameStateAddKey { keyIDObject = new FsmObject { Value = key } } }, "FINISHED>Ask"),
                GameFixture.State("Open", new FsmStateAction[0]));
        });
        game.Start();
        var state = Contexts.sharedInstance.gameState;
        var input = Contexts.sharedInstance.input;

        GameFixture.Touch(gate, GameFixture.Cat);
        GameFixture.Frames(2);
        Assert.Equal("Wait", machine.Fsm.ActiveState.Name);
        Assert.Equal((InputState.None, PauseFlags.Half), (input.inputState.value, state.pause.flags));

        // Three quarters of a second: still waiting; past the second, control is back.
        GameFixture.Frames(45);
        Assert.Equal(InputState.None, input.inputState.value);
        GameFixture.Frames(20);
        Assert.Equal((InputState.World, PauseFlags.None), (input.inputState.value, state.pause.flags));
        Assert.Equal("Open", machine.Fsm.ActiveState.Name);
        Assert.True(state.PlayerHasKey(key));
        // Only a quest's machine records what it gives, for its quest to take back.
        Assert.Empty(GameStateUndo.Changes);
        Assert.Empty(BootFixture.Exceptions);
    }
}
