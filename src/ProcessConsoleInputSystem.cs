/*
 * Applies console input to player-controlled, non-AI game entities each frame. It first copies
 * each player input entity's axis into the matching entity's move direction, moving flag and
 * facing, zeroing movement unless the input state is World. It then consumes the action entities
 * created from Rewired events. With no controlled entities they become UI inputs sent as the
 * Rewired system player; otherwise they become attack, roll, spell, swap, interact and UI commands
 * for the entity with the same player id. Each action entity is destroyed once handled, and
 * opening a menu tab or submitting discards the rest.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Rewired;
using UnityEngine;

public sealed class ProcessConsoleInputSystem : IExecuteSystem
{
    private readonly FrameworkContext frameworkContext;
    private readonly InputContext inputContext;
    private readonly GameContext gameContext;
    private readonly GameStateContext gameStateContext;
    private readonly GUIContext gUIContext;
    /// <summary>
    /// Axis entities are the per-player input entities; RewiredEmitInputSystem refreshes their
    /// InputAxis each frame.
    /// </summary>
    private readonly IGroup<InputEntity> inputAxes;
    /// <summary>
    /// Every action entity with a player id, whether or not it carries InputActionData.
    /// </summary>
    private readonly IGroup<InputEntity> inputActions;
	/// <summary>
	/// Controlled players with a view; AI-driven players are left out so this input does not steer
	/// them.
	/// </summary>
	private readonly IGroup<GameEntity> entities;
    /// <summary>
    /// Reused snapshot buffer: GetEntities clears and refills it, and looping over the copy lets
    /// entities be destroyed mid-loop without altering the group being enumerated.
    /// </summary>
    private List<InputEntity> inputActionsList = new List<InputEntity>();

    public ProcessConsoleInputSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        inputContext = contexts.input;
        gameContext = contexts.game;
        gameStateContext = contexts.gameState;
        gUIContext = contexts.gUI;

        inputAxes = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputAxis, InputMatcher.InputPlayerId));

        inputActions = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputPlayerId, InputMatcher.InputAction));

        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled, GameMatcher.PlayerId, GameMatcher.View).NoneOf(GameMatcher.AIPlayer));
    }

    public void Execute()
    {
        // Read once per frame; in any state other than World, for example UI or None, players get
        // a zero move direction and stop moving.
        var worldInputActive = inputContext.inputState.value == InputState.World;

        foreach (var inputEntity in inputAxes)
        {
            foreach (var e in entities)
            {
                // Pairs each axis entity with the game entity of the same player id, so player 0's
                // stick only moves the entity holding player id 0.
                if (inputEntity.inputPlayerId.value == e.playerId.value)
                {
                    var moveDirection = e.moveDirection.value;

                    if (!worldInputActive)
                    {
                        moveDirection.Set(0, 0);
                    }
                    else
                    {
                        moveDirection.Set(inputEntity.inputAxis.x, inputEntity.inputAxis.y);
                        // Normalizing gives every non-zero input unit length: (0.5, 0.5) becomes
                        // about (0.707, 0.707), while (0, 0) stays zero.
                        moveDirection.Normalize();
                    }

                    e.ReplaceMoveDirection(moveDirection);

                    // Approximately treats tiny float residue as no movement, so a centered stick
                    // yields isMoving false.
                    var hasMoveX = !Mathf.Approximately(moveDirection.x, 0);
                    var hasMoveY = !Mathf.Approximately(moveDirection.y, 0);

                    // An entity that is not movable never counts as moving, whatever the stick
                    // says.
                    e.isMoving = e.isMovable && (hasMoveX || hasMoveY);

                    if (e.isMoving)
                    {
                        // Facing only changes while moving, so the last direction survives when
                        // the stick returns to center.
                        e.facing.value = moveDirection;
                    }
                }
            }
        }

        // Set when Options, Map or Submit fire; it ends the action loop and triggers the purge of
        // all pending action entities at the end.
        bool tabSwapped = false;

        inputActions.GetEntities(inputActionsList);

        foreach (var inputEntity in inputActionsList)
        {
            // Entities without InputActionData are treated as plain presses.
            var eventType = InputActionEventType.ButtonJustPressed;
            if(inputEntity.hasInputActionData)
            {
                eventType = inputEntity.inputActionData.value.eventType;
            }

            var actionId = inputEntity.inputAction.actionId;
            
            // With no controllable player entities, actions drive the UI only, using the Rewired
            // system player's id instead of a player id.
            if(entities.count == 0) 
            {
                if(eventType == InputActionEventType.ButtonJustPressed) {
                    switch (actionId) {
                        case (int)PlayerAction.Right:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(RewiredConsts.Player.System, UIInputActions.Right);
                            break;
                        case (int)PlayerAction.Up:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(RewiredConsts.Player.System, UIInputActions.Up);
                            break;
                        case (int)PlayerAction.Back:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(RewiredConsts.Player.System, UIInputActions.Cancel);
                            break;
                        case (int)PlayerAction.Select:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(RewiredConsts.Player.System, UIInputActions.Submit);
                            break;
                    }
                }

                // Pressing the negative direction of Right or Up sends Left or Down, producing the
                // paired opposite UI input.
                if(eventType == InputActionEventType.NegativeButtonJustPressed) {
                    switch (actionId) {
                        case (int)PlayerAction.Right:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(RewiredConsts.Player.System, UIInputActions.Left);
                            break;
                        case (int)PlayerAction.Up:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(RewiredConsts.Player.System, UIInputActions.Down);
                            break;
                    }
                }
                // Only this one action is consumed; returning leaves any other action entities in
                // the group for a later Execute.
                inputEntity.Destroy();
                return;
            }

            // Menu toggles and interact are handled once per action, before the per-entity loop.
            if(eventType == InputActionEventType.ButtonJustPressed) {
                switch (actionId) {
                    case (int)PlayerAction.Options:
                        gUIContext.gUIBase.value.ToggleInventory(InventoryTabType.Options);
                        tabSwapped = true;
                        break;
                    case (int)PlayerAction.Map:
                        gUIContext.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                        tabSwapped = true;
                        break;
                    case (int)PlayerAction.Submit:
                        // Interact goes to the game entity whose player id matches the action,
                        // stamped with the current time.
                        var entity = gameContext.GetEntityWithPlayerId(inputEntity.inputPlayerId.value);
                        entity.ReplaceInteractCommand(Time.time);
                        tabSwapped = true;
                        break;
                }

                if(tabSwapped) {
                    // Breaking skips destroying this action here; the purge at the end of Execute
                    // removes it along with everything still queued.
                    break;
                }
            }

            // Every remaining action is applied to each controlled entity with the same player id.
            foreach (var e in entities)
            {
                if (e.playerId.value == inputEntity.inputPlayerId.value)
                {
                    var facing = e.facing.value;

                    // Facing for attacks and rolls comes from that player's live Rewired stick,
                    // normalized; an axis of (0, -1) gives facing (0, -1), while (0, 0) keeps the
                    // stored facing.
                    var axis2D = ReInput.players.GetPlayer(e.playerId.value).GetAxis2D((int)PlayerAction.MoveHorizontal, (int)PlayerAction.MoveVertical);
                    if (!Mathf.Approximately(axis2D.x, 0) || !Mathf.Approximately(axis2D.y, 0))
                    {
                        facing = axis2D.normalized;
                    }

                    if(eventType == InputActionEventType.ButtonJustPressed) {
                        switch (actionId)
                        {
                            case (int)PlayerAction.Attack:
                                // The second argument is Time.time plus 0.25 seconds, e.g. a press
                                // at 10.0 passes 10.25.
                                e.ReplaceAttackCommand(facing, Time.time + 0.25f);
                                break;
                            case (int)PlayerAction.Roll:
                                // Roll distance is read from the entity's stats, with the same
                                // 0.25-second offset.
                                e.ReplaceRollCommand(facing, e.stats.rollDistance.Value, Time.time + 0.25f);
                                break;
                            case (int)PlayerAction.Spell1:
                                // Spell actions 1 to 4 map to slot indices 0 to 3 on the shared
                                // combat context.
                                Contexts.sharedInstance.combat.CreatePlayerSpellCommand(e, 0);
                                break;
                            case (int)PlayerAction.Spell2:
                                Contexts.sharedInstance.combat.CreatePlayerSpellCommand(e, 1);
                                break;
                            case (int)PlayerAction.Spell3:
                                Contexts.sharedInstance.combat.CreatePlayerSpellCommand(e, 2);
                                break;
                            case (int)PlayerAction.Spell4:
                                Contexts.sharedInstance.combat.CreatePlayerSpellCommand(e, 3);
                                break;
                            case (int)PlayerAction.Action:
                                // Swap takes its 0.25-second offset from the framework time
                                // service instead of Time.time.
                                e.ReplaceSwapPlayerCommand(frameworkContext.timeService.value.time + 0.25f);
                                break;
                            case (int)PlayerAction.Back:
                                // UI inputs from a controlled player carry that player's id,
                                // unlike the system-player id used when no entity is controlled.
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Cancel);
                                break;
                            case (int)PlayerAction.Select:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Submit);
                                break;
                            case (int)PlayerAction.Right:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Right);
                                break;
                            case (int)PlayerAction.Up:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Up);
                                break;
                            case (int)PlayerAction.DialogueDown:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.BottomLeft);
                                break;
                            case (int)PlayerAction.DialogueDownAlt:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.BottomRight);
                                break;
                            case (int)PlayerAction.DialogueStart:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.TopLeft);
                                break;
                            case (int)PlayerAction.DialogueStartAlt:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.TopRight);
                                break;
                            case (int)PlayerAction.Equip1:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Spell1);
                                break;
                            case (int)PlayerAction.Equip2:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Spell2);
                                break;
                            case (int)PlayerAction.Equip3:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Spell3);
                                break;
                            case (int)PlayerAction.Equip4:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Spell4);
                                break;
                            case (int)PlayerAction.EquipSwap:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Swap);
                                break;

                            case (int)PlayerAction.Subset:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Sort);
                                break;
                            case (int)PlayerAction.Chime:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Exit);
                                break;
                        }
                    }

                    // Negative presses of Right and Up produce Left and Down for this player, as
                    // in the UI-only path.
                    if(eventType == InputActionEventType.NegativeButtonJustPressed) {
                        switch (actionId)
                        {
                            case (int)PlayerAction.Right:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Left);
                                break;
                            case (int)PlayerAction.Up:
                                gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Down);
                                break;
                        }
                    }

                    // RewiredEmitInputSystem raises single-press events only for Action; in
                    // two-player mode such an event drops any SwapPlayerCommand still on the
                    // entity from the earlier just-pressed event.
                    if(gameStateContext.gameMode.value == GameMode.TwoPlayer && eventType == InputActionEventType.ButtonJustSinglePressed) {
                        if (actionId == (int)PlayerAction.Action) {
                            if(e.hasSwapPlayerCommand)
                            {
                                e.RemoveSwapPlayerCommand();
                            }
                        }
                    }
                }
            }
            // Released events match no branch and are simply destroyed here like every other
            // handled action.
            inputEntity.Destroy();
        }

        // Refills the buffer from the group, which now holds the breaking action and every action
        // not yet reached, and destroys them all so no further input from this frame is applied.
        if(tabSwapped) {
            inputActions.GetEntities(inputActionsList);

            foreach (var inputEntity in inputActionsList)
            {
                inputEntity.Destroy();
            }
        }
    }
}
