/*
 * Bridges Rewired to the input context for each entity carrying an input player id. Initialize
 * subscribes one callback to that Rewired player's press, release and negative-press events, plus
 * single-press events for Action only. Execute copies the MoveHorizontal and MoveVertical axes
 * into InputAxis every frame, and TearDown removes the same subscriptions. Each event becomes a
 * new entity that the process systems consume and destroy.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Entitas.Unity;
using Rewired;
using UnityEngine;
using System;

public sealed class RewiredEmitInputSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    private readonly InputContext context;
    private readonly IGroup<InputEntity> playerInputEntities;

    public RewiredEmitInputSystem(Contexts contexts)
    {
        context = contexts.input;

        // same as all the input entities with player id
        playerInputEntities = context.GetGroup(InputMatcher.InputPlayerId);
    }

    public void Initialize()
    {
        foreach (var inputEntity in playerInputEntities)
        {
            var player = ReInput.players.GetPlayer(inputEntity.inputPlayerId.value);

            // Callbacks run in Rewired's Update loop, so several action entities can pile up
            // before the processing systems next run.
            player.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
            player.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustSinglePressed, (int)PlayerAction.Action);

            player.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
            player.AddInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonJustPressed);
        }
    }

    public void Execute()
    {
        foreach (var inputEntity in playerInputEntities)
        {
            var player = ReInput.players.GetPlayer(inputEntity.inputPlayerId.value);

            inputEntity.ReplaceInputAxis(player.GetAxis((int)PlayerAction.MoveHorizontal), player.GetAxis((int)PlayerAction.MoveVertical));
        }
    }

    /// <summary>
    /// Arguments must match those used in Initialize for Rewired to find and remove each delegate.
    /// </summary>
    public void TearDown()
    {
        foreach (var inputEntity in playerInputEntities)
        {
            var player = ReInput.players.GetPlayer(inputEntity.inputPlayerId.value);

            player.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed);
            player.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustSinglePressed, (int)PlayerAction.Action);

            player.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.ButtonJustReleased);
            player.RemoveInputEventDelegate(OnInputUpdate, UpdateLoopType.Update, InputActionEventType.NegativeButtonJustPressed);
        }
    }

    private void OnInputUpdate(InputActionEventData data)
    {
        var inputEntity = context.CreateEntity();
        inputEntity.AddInputPlayerId(data.playerId);
        inputEntity.AddInputAction(data.actionId);
        // The full event data is stored so consumers can read the event type, e.g. telling a
        // negative press from a normal one.
        inputEntity.AddInputActionData(data);
    }
}
