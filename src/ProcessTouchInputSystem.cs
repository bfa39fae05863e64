/*
 * Applies touch-mode input to player-controlled entities each frame. It first clears the move
 * target once player 0 reaches it, then consumes every action entity. An Action from player 0
 * swaps player ids 0 and 1 between the two player entities. Other actions become attack, roll, map
 * toggle or UI commands for the entity with the matching player id. Unlike the console path, it
 * does not look at the input state or event type and does not exclude AI players.
 */
using System.Collections.Generic;
using Entitas;
using Rewired;
using UnityEngine;

public sealed class ProcessTouchInputSystem : IExecuteSystem
{
    private readonly InputContext inputContext;
    private readonly GameContext gameContext;
    private readonly GUIContext gUIContext;
    private readonly IGroup<InputEntity> inputActions;
	private readonly IGroup<GameEntity> entities;
    /// <summary>
    /// Reused snapshot of the action group so entities can be destroyed while looping.
    /// </summary>
    private List<InputEntity> buffer = new List<InputEntity>();

    public ProcessTouchInputSystem(Contexts contexts)
    {
        inputContext = contexts.input;
        gameContext = contexts.game;
        gUIContext = contexts.gUI;

        inputActions = inputContext.GetGroup(InputMatcher.AllOf(InputMatcher.InputAction, InputMatcher.InputPlayerId));

        entities = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled, GameMatcher.PlayerId, GameMatcher.View));
    }

    public void Execute()
    {
        var player1Entity = gameContext.GetEntityWithPlayerId(0);

        // Without an entity holding player id 0, nothing runs this frame and queued actions stay
        // for later.
        if(player1Entity == null ) {
            return;
        }

        if(inputContext.hasInputMoveTarget) {
            var target = inputContext.inputMoveTarget.value;
            // A squared distance below 0.01 means closer than 0.1 units; e.g. 0.05 away gives
            // 0.0025 and clears the target.
            if((target.position - player1Entity.view.transform.position).sqrMagnitude < 0.01f) {
                inputContext.RemoveInputMoveTarget();
            }
        }

        inputActions.GetEntities(buffer);

        foreach (var inputEntity in buffer)
        {
            if (inputEntity.inputAction.actionId == (int)PlayerAction.Action && inputEntity.inputPlayerId.value == 0)
            {
                var player2Entity = gameContext.GetEntityWithPlayerId(1);
                // Both ids are removed before either is re-added, since Entitas will not add a
                // component an entity already has and no two entities hold the same id at any
                // moment; entity A with 0 and B with 1 end up as B with 0 and A with 1.
                player1Entity.RemovePlayerId();
                player2Entity.RemovePlayerId();

                player2Entity.AddPlayerId(0);
                player1Entity.AddPlayerId(1);

                // The swap consumes the action; continue skips the per-entity dispatch.
                inputEntity.Destroy();
                continue;
            }
            
            foreach (var e in entities)
            {
                if (e.playerId.value == inputEntity.inputPlayerId.value)
                {
                    var facing = e.facing.value;

                    // Facing comes from that player's live Rewired stick when it is off center;
                    // otherwise the stored facing is kept.
                    var axis2D = ReInput.players.GetPlayer(e.playerId.value).GetAxis2D((int)PlayerAction.MoveHorizontal, (int)PlayerAction.MoveVertical);
                    if (!Mathf.Approximately(axis2D.x, 0) || !Mathf.Approximately(axis2D.y, 0))
                    {
                        facing = axis2D.normalized;
                    }

                    switch (inputEntity.inputAction.actionId)
                    {
                        case (int)PlayerAction.Attack:
                            // Commands carry Time.time plus 0.25 seconds, e.g. 5.0 becomes 5.25.
                            e.ReplaceAttackCommand(facing, Time.time + 0.25f);
                            break;
                        // Submit is recognised but does nothing in touch mode.
                        case (int)PlayerAction.Submit:
                            break;
                        case (int)PlayerAction.Roll:
                            e.ReplaceRollCommand(facing, e.stats.rollDistance.Value, Time.time + 0.25f);
                            break;

                        case (int)PlayerAction.Map:
                            // The map toggle sits inside the entity loop, so it fires once per
                            // matching entity.
                            gUIContext.gUIBase.value.ToggleInventory(InventoryTabType.Map);
                            break;

                        case (int)PlayerAction.Back:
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
                        case (int)PlayerAction.EquipSwap:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Swap);
                            break;

                        case (int)PlayerAction.Subset:
                            gUIContext.gUIBaseEntity.ReplaceUIInput(e.playerId.value, UIInputActions.Sort);
                            break;
                    }
                }
            }

            // Every action, matched or not, is destroyed after its pass.
            inputEntity.Destroy();
        }
    }
}
