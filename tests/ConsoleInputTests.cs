using Rewired;
using UnityEngine;
using Xunit;

public class ConsoleInputTests
{
    [Fact]
    public void StickAndButtonsDriveThePlayerOnlyWhileTheInputStateIsWorld()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.input.SetInputSystemType(InputSystemType.Console);
        contexts.framework.SetTimeService(new UnityTimeService());
        SetTouchKitBridgeAndGUIBase(contexts);
        // Chosen on the title screen (TitleSceneGameModeMenu).
        contexts.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        var input = new InputSystems(contexts);
        input.Initialize();
        Player rewiredPlayer = ReInput.players.GetPlayer(0);
        try
        {
            var player = contexts.game.CreateEntity();
            player.AddPlayerId(0);
            player.isPlayerControlled = true;
            player.isMovable = true;
            var view = new GameObject("Cat");
            player.AddView(view, view.transform);
            player.AddMoveDirection(Vector2.zero);
            player.AddFacing(Vector2.down);

            // A menu closes: the input state goes from None to World.
            contexts.input.CreateInputStateCommand(InputStateCommand.Push, InputState.World);
            input.Execute();
            Assert.Equal(InputState.World, contexts.input.inputState.value);

            // Half a tilt to the right moves at full speed to the right, and faces there.
            rewiredPlayer.SetAxis((int)PlayerAction.MoveHorizontal, 0.5f);
            input.Execute();
            Assert.Equal(Vector2.right, player.moveDirection.value);
            Assert.True(player.isMoving);
            Assert.Equal(Vector2.right, player.facing.value);

            // Attack aims where the stick points; the action entity is used up.
            rewiredPlayer.SetButton((int)PlayerAction.Attack, true);
            rewiredPlayer.SetButton((int)PlayerAction.Attack, false);
            input.Execute();
            Assert.True(player.hasAttackCommand);
            Assert.Equal(Vector2.right, player.attackCommand.direction);
            Assert.Empty(contexts.input.GetEntities(InputMatcher.InputAction));

            // A menu opens on top (UI): the stick no longer moves the player, and presses made
            // in World that were still pending are dropped.
            rewiredPlayer.SetButton((int)PlayerAction.Roll, true);
            contexts.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            input.Execute();
            Assert.Equal(InputState.UI, contexts.input.inputState.value);
            Assert.Equal(Vector2.zero, player.moveDirection.value);
            Assert.False(player.isMoving);
            Assert.False(player.hasRollCommand);

            // It closes: World again, from the stack.
            contexts.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            input.Execute();
            Assert.Equal(InputState.World, contexts.input.inputState.value);
            Assert.Equal(Vector2.right, player.moveDirection.value);
        }
        finally
        {
            rewiredPlayer.SetAxis((int)PlayerAction.MoveHorizontal, 0f);
            input.TearDown();
        }
    }

    [Fact]
    public void WithNoHeroOnScreenPressesDriveTheMenusOneAFrame()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.input.SetInputSystemType(InputSystemType.Console);
        SetTouchKitBridgeAndGUIBase(contexts);
        contexts.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        var input = new InputSystems(contexts);
        input.Initialize();
        Player rewiredPlayer = ReInput.players.GetPlayer(0);
        try
        {
            // On the title screen: Select then Back in one frame; the menu sees one per frame, as
            // from the system player.
            rewiredPlayer.SetButton((int)PlayerAction.Select, true);
            rewiredPlayer.SetButton((int)PlayerAction.Back, true);
            input.Execute();
            var gui = contexts.gUI.gUIBaseEntity;
            Assert.Equal((9999999, UIInputActions.Submit), (gui.uIInput.playerID, gui.uIInput.action));
            input.Execute();
            Assert.Equal(UIInputActions.Cancel, gui.uIInput.action);
            Assert.Empty(contexts.input.GetEntities(InputMatcher.InputAction));
        }
        finally
        {
            input.TearDown();
        }
    }

    [Fact]
    public void SwitchingTheInputTypeSwapsTheSchemeTheDevicesAndTheCursor()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.input.SetInputSystemType(InputSystemType.Console);
        SetTouchKitBridgeAndGUIBase(contexts);
        var input = new InputSystems(contexts);
        input.Initialize();
        try
        {
            input.Execute();
            Assert.Same(contexts.input.inputSystem.console, contexts.input.activeInputSystem.value);
            Assert.True(ReInput.controllers.Keyboard.enabled);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(Cursor.visible);

            // The settings' input type toggle (SettingsMenuViewController) picks touch.
            contexts.input.ReplaceInputSystemType(InputSystemType.Touch);
            input.Execute();
            Assert.Same(contexts.input.inputSystem.touch, contexts.input.activeInputSystem.value);
            Assert.False(ReInput.controllers.Keyboard.enabled);
            Assert.False(ReInput.controllers.Mouse.enabled);
            Assert.True(contexts.input.cursor.enabled);
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Cursor.visible);

            // And back to the controller.
            contexts.input.ReplaceInputSystemType(InputSystemType.Console);
            input.Execute();
            Assert.Same(contexts.input.inputSystem.console, contexts.input.activeInputSystem.value);
            Assert.True(ReInput.controllers.Keyboard.enabled && ReInput.controllers.Mouse.enabled);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(Cursor.visible);
        }
        finally
        {
            input.TearDown();
            ReInput.controllers.Keyboard.enabled = ReInput.controllers.Mouse.enabled = true;
        }
    }

    // What Bootstrap hands the input context and the GUI context before the framework systems
    // start: the touch bridge and the skill ring that the console scheme's start tears down.
    internal static void SetTouchKitBridgeAndGUIBase(Contexts contexts)
    {
        var go = new GameObject("TouchKitBridge");
        go.SetActive(false);
        var bridge = go.AddComponent<TouchKitBridge>();
        bridge.moveMarkerTransform = new GameObject("MoveMarker").transform;
        bridge.moveMarkerSprite = bridge.moveMarkerTransform.gameObject.AddComponent<SpriteRenderer>();
        bridge.targetMarkerTransform = new GameObject("TargetMarker").transform;
        bridge.targetMarkerSprite = bridge.targetMarkerTransform.gameObject.AddComponent<SpriteRenderer>();
        bridge.line1 = new GameObject("Line1").AddComponent<LineRenderer>();
        bridge.line2 = new GameObject("Line2").AddComponent<LineRenderer>();
        go.SetActive(true);
        contexts.input.SetTouchKitBridge(bridge);

        var gui = new GameObject("GUIBase");
        gui.SetActive(false);
        var guiBase = gui.AddComponent<GUIBase>();
        guiBase.hUDController = gui.AddComponent<HUDController>();
        guiBase.hUDController.skillUI = gui.AddComponent<SkillUI>();
        contexts.gUI.SetGUIBase(guiBase);
    }
}
