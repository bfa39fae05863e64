/*
 * Drives PlayMaker state machines, built in code on scene triggers, through the running game and
 * checks what their actions do to player control, pause flags, keys, stats and platform messages.
 * Each test registers a scene callback that places a trigger and wires a PlayMakerFSM of named
 * states whose transitions are written "EVENT>State", starts the game, touches the trigger with
 * the cat, then steps frames and asserts on the active state, input state and pause flags. The
 * trigger and machine locals are assigned inside those callbacks, so they are read only after
 * Start. Every test ends by asserting that no exception was recorded.
 */
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using Rewired;
using UnityEngine;
using Xunit;

public class PlayMakerActionTests
{
    [Fact]
    public void AGatesMachineTakesControlForItsWaitThenGivesItsKeyOnceAndOpensWithoutRecordingItForUndo()
    {
        using var game = new GameFixture();
        var key = BootFixture.Asset<KeyID>("GateKey");
        // The key is added to the KeyDatabase loaded from Resources, the same key object that the
        // machine's actions below carry.
        Resources.Load<KeyDatabase>("KeyDatabase").entries.Add(key);
        GameTrigger gate = null;
        PlayMakerFSM machine = null;
        // The gate's machine, as its editor made it: the cat's arrival starts a wait that takes
        // control; then it asks for the key, gives it if missing, asks again and opens.
        game.SceneObjects.Add(scene =>
        {
            gate = game.Trigger<GameTrigger>("Gate", game.CatSpawn + Vector3.right);
            // One action raises YES or NO; Give loops back to Ask, so the first Ask finds no key
            // and goes to Give, and the second Ask, with the key added, goes to Open.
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
        // Two frames in, the cat's touch has moved the machine from Closed into Wait, whose
        // removePlayerControl leaves input at None with a half pause.
        Assert.Equal((InputState.None, PauseFlags.Half), (input.inputState.value, state.pause.flags));

        // Three quarters of a second: still waiting; past the second, control is back.
        GameFixture.Frames(45);
        Assert.Equal(InputState.None, input.inputState.value);
        // 2 + 45 + 20 = 67 frames, past the 60 that the one-second wait needs at the sixty frames
        // a second the comment above counts on; within them the machine passes through Ask, Give
        // and Ask again to Open.
        GameFixture.Frames(20);
        Assert.Equal((InputState.World, PauseFlags.None), (input.inputState.value, state.pause.flags));
        Assert.Equal("Open", machine.Fsm.ActiveState.Name);
        Assert.True(state.PlayerHasKey(key));
        // Only a quest's machine records what it gives, for its quest to take back.
        Assert.Empty(GameStateUndo.Changes);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void ALeversMachineShowsThenHidesItsTwoPlanksTakingControlForEachAndGivesItBackAfterItsLastWait()
    {
        using var game = new GameFixture();
        GameTrigger lever = null;
        QuestObject[] planks = null;
        PlayMakerFSM machine = null;
        game.SceneObjects.Add(scene =>
        {
            lever = game.Trigger<GameTrigger>("Lever", game.CatSpawn + Vector3.right);
            planks = new[] { BootFixture.Child(scene, "Plank1").AddComponent<QuestObject>(), BootFixture.Child(scene, "Plank2").AddComponent<QuestObject>() };
            // One FsmArray with both planks, so each show or hide action acts on the two together.
            var both = new FsmArray { objectReferences = planks };
            machine = GameFixture.Graph(lever.gameObject.AddComponent<PlayMakerFSM>(),
                GameFixture.State("Idle", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = lever, triggerEntered = FsmEvent.GetFsmEvent("PULLED") } }, "PULLED>Show"),
                GameFixture.State("Show", new FsmStateAction[] { new ObjectShowObjects { questObjects = both, nowait = false, removePlayerControl = true } }, "FINISHED>Hide"),
                GameFixture.State("Hide", new FsmStateAction[] { new ObjectHideObjects { questObjects = both, nowait = false, removePlayerControl = true } }, "FINISHED>Rest"),
                GameFixture.State("Rest", new FsmStateAction[] { new TimeWaitForSeconds { time = 0.5f, removePlayerControl = true } }, "FINISHED>Done"),
                GameFixture.State("Done", new FsmStateAction[0]));
        });
        game.Start();
        var input = Contexts.sharedInstance.input;

        GameFixture.Touch(lever, GameFixture.Cat);
        GameFixture.Frames(2);
        // The touch has already carried the machine past Idle into Show, which has taken control
        // and made both planks active.
        Assert.Equal(("Show", InputState.None), (machine.Fsm.ActiveState.Name, input.inputState.value));
        Assert.All(planks, plank => Assert.True(plank.gameObject.activeSelf));

        // Each of the three states takes control once and gives it back once, both planks at a time.
        Assert.True(BootFixture.RunUntil(() => machine.Fsm.ActiveState.Name == "Done", 180));
        // Two more frames after Done, then the planks and the returned control and pause are
        // checked.
        GameFixture.Frames(2);
        Assert.All(planks, plank => Assert.False(plank.gameObject.activeSelf));
        Assert.Equal((InputState.World, PauseFlags.None), (input.inputState.value, Contexts.sharedInstance.gameState.pause.flags));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AMachineReadsTheCatsMagicalBuffNotTheResistanceHisArmourGivesAndTheGold()
    {
        using var game = new GameFixture();
        // A body item whose passive is physical resistance of 20, put into the saved progress
        // below rather than given in play.
        Equipment armour = GameFixture.Item("IronArmour", EquipmentPartType.Body, PassiveType.PhysicalResist, 20);
        game.SavedProgress(save =>
        {
            save.equipmentObtained.Add(armour);
            // Index 1 of the cat's equipment array holds the armour, so the cat starts the game
            // already wearing it.
            save.catEquipment[1] = armour;
            save.gold = 45;
        });
        GameTrigger shrine = null;
        // Both start at -1 through FsmInt's implicit conversion, so a stat read that never ran
        // would fail the asserts below rather than pass as 0.
        FsmInt buff = -1, gold = -1;
        game.SceneObjects.Add(scene =>
        {
            shrine = game.Trigger<GameTrigger>("Shrine", game.CatSpawn + Vector3.right);
            GameFixture.Graph(shrine.gameObject.AddComponent<PlayMakerFSM>(),
                GameFixture.State("Idle", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = shrine, triggerEntered = FsmEvent.GetFsmEvent("READ") } }, "READ>Read"),
                GameFixture.State("Read", new FsmStateAction[] { new PlayerGetIntStat { playerCharacter = PlayerCharacter.Cat, stat = PlayerIntStatEnum.MagicalBuff, storeResult = buff },
                    new PlayerGetIntStat { playerCharacter = PlayerCharacter.Cat, stat = PlayerIntStatEnum.Gold, storeResult = gold } }));
        });
        game.Start();

        GameFixture.Touch(shrine, GameFixture.Cat);
        GameFixture.Frames(2);
        Assert.Equal(20, GameFixture.Cat.stats.physicalResistance.Value);
        // The 20 of resistance shows on the stats, yet MagicalBuff reads 0; gold reads the 45 set
        // in the save.
        Assert.Equal((0, 45), (buff.Value, gold.Value));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void APlatformMessageAfterAPadPressAndAWaitThatTakesControlShowsThePadsDataAndThePadsSubmitClosesIt()
    {
        using var game = new GameFixture();
        GameTrigger sign = null;
        PlayMakerFSM machine = null;
        // A sign whose machine takes control for a moment when the cat arrives, then shows its
        // platform's message: the keys' on PC, a pad's (of a type it does not name, the Xbox one's)
        // once a pad was pressed last.
        game.SceneObjects.Add(scene =>
        {
            sign = game.Trigger<GameTrigger>("Sign", game.CatSpawn + Vector3.right);
            // Empty message and term strings and no button hint, so the panel's text can only come
            // from the per-platform Data below.
            var show = new GUIPlatformSpecificShowMessagePanel { message = new FsmString(), term = new FsmString(), usesButtonHint = false,
                PC = Message("Press E"), XboxOne = Message("Press the west button"), PS4 = Message("Press the square button") };
            machine = GameFixture.Graph(sign.gameObject.AddComponent<PlayMakerFSM>(),
                GameFixture.State("Wait", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = sign, triggerEntered = FsmEvent.GetFsmEvent("READ") } }, "READ>Pause"),
                GameFixture.State("Pause", new FsmStateAction[] { new TimeWaitForSeconds { time = 0.25f, removePlayerControl = true, finishEvent = FsmEvent.GetFsmEvent("SHOW") } }, "SHOW>Show"),
                GameFixture.State("Show", new FsmStateAction[] { show }, "FINISHED>Read"),
                GameFixture.State("Read", new FsmStateAction[0]));
        });
        game.Start();
        // The pad is connected before the press so the last input comes from a pad; the finally
        // block disconnects it even if an assert throws.
        Joystick pad = ReInput.ConnectJoystick("Pad");
        try
        {
            // The pad's roll, then the sign.
            GameFixture.Press(pad, 5);
            GameFixture.Touch(sign, GameFixture.Cat);
            // 45 frames cover the quarter-second Pause (about 15 frames) and the panel coming up,
            // after which input belongs to the UI.
            GameFixture.Frames(45);
            var panel = Contexts.sharedInstance.gUI.gUIBase.value.panelCollection.message;
            Assert.Equal("Press the west button", panel.message.text);
            Assert.Equal(InputState.UI, Contexts.sharedInstance.input.inputState.value);

            // The pad's submit: the first finishes the typing, the second closes the message.
            GameFixture.Press(pad, 4);
            // The second submit: the first one only finished the typing of the text.
            GameFixture.Press(pad, 4);
            // Each RunUntil allows up to 60 frames: first for FINISHED to carry the machine to
            // Read, then for control to return to the world.
            Assert.True(BootFixture.RunUntil(() => machine.Fsm.ActiveState.Name == "Read", 60));
            Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 60));
            Assert.Empty(BootFixture.Exceptions);
        }
        finally
        {
            ReInput.DisconnectJoystick(pad);
        }
    }

    /// <summary>
    /// Builds one platform's message data: a single message line and no localisation terms.
    /// </summary>
    static GUIPlatformSpecificShowMessagePanel.Data Message(string text)
    {
        return new GUIPlatformSpecificShowMessagePanel.Data { messages = new[] { text }, terms = new string[0] };
    }
}
