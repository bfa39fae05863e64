using System.Collections.Generic;
using System.Reflection;
using Rewired;
using Rewired.Data.Mapping;
using UnityEngine;
using Xunit;

public class ControllerAssignmentTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void APluggedInPadCountsForCoopAndTheJoinGivesItToPlayerTwoAndTheKeyboardToPlayerOne()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.config.SetPlatform(Platform.Windows);
        contexts.input.SetInputState(InputState.UI);

        // The manager as the scene holds it, with its prompt (whose back button stays asleep).
        var promptObject = new GameObject("ControllerPrompt");
        promptObject.SetActive(false);
        var prompt = promptObject.AddComponent<ControllerPrompt>();
        Set(prompt, "canvas", promptObject.AddComponent<Canvas>());
        Set(prompt, "canvasGroup", promptObject.AddComponent<CanvasGroup>());
        Set(prompt, "messageBoxTransform", new GameObject("MessageBox").transform);
        var backButton = new GameObject("BackButton");
        backButton.SetActive(false);
        Set(prompt, "backButton", backButton.AddComponent<BackButton>());
        var manager = new GameObject("ControllerManager").AddComponent<ControllerManager>();
        Set(manager, "excludeControllers", new List<HardwareJoystickMap>());
        Set(manager, "controllerPrompt", prompt);
        var counts = new List<int>();
        manager.OnControllerCountChanged.AddListener(counts.Add);
        EngineLoop.Frame();

        Player p1 = ReInput.players.GetPlayer(0);
        Player p2 = ReInput.players.GetPlayer(1);
        Joystick pad = null;
        try
        {
            // The keyboard alone is one controller: not enough for two players.
            Assert.Equal(1, manager.GetControllerCount());
            pad = ReInput.ConnectJoystick("Pad");
            Assert.Equal(new[] { 2 }, counts);

            // The join (ControllerPrompt): every controller goes back to the system player, the
            // pad whose button was pressed goes to player two, the rest to player one.
            manager.StartAssignment();
            Assert.Equal(new[] { pad }, ReInput.players.GetSystemPlayer().controllers.Joysticks);
            Assert.False(p1.controllers.hasKeyboard);
            manager.AssignControllerToPlayer(p2, pad);
            manager.EndAssignment();
            Assert.Equal(new[] { pad }, p2.controllers.Joysticks);
            Assert.Empty(p1.controllers.Joysticks);
            Assert.Empty(ReInput.players.GetSystemPlayer().controllers.Joysticks);
            Assert.True(p1.controllers.hasKeyboard && p1.controllers.hasMouse);
            Assert.False(p2.controllers.hasKeyboard || p2.controllers.hasMouse);

            ReInput.DisconnectJoystick(pad);
            pad = null;
            Assert.Equal(new[] { 2, 1 }, counts);
        }
        finally
        {
            if (pad != null) ReInput.DisconnectJoystick(pad);
            foreach (Player p in ReInput.players.GetPlayers(true)) p.controllers.hasKeyboard = p.controllers.hasMouse = false;
        }
    }
}
