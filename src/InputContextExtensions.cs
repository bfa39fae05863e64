/*
 * Creates input-context entities for player actions and input-state commands, and edits the
 * context's single move-target, selected-entity and cursor values.
 */
using UnityEngine;
using Rewired;
// Context extensions are not code generated, but maintain the same syntax.
// This way we can maintain all context extensions in once place.

public static class InputContextExtensions
{
    public static InputEntity CreateInputAction(this InputContext context, int playerId, int actionId)
    {
        var entity = context.CreateEntity();
        entity.AddInputPlayerId(playerId);
        entity.AddInputAction(actionId);
        return entity;
    }

    public static InputEntity CreateInputStateCommand(this InputContext context, InputStateCommand inputStateCommand, InputState inputState)
    {
        InputEntity entity = context.CreateEntity();
        entity.AddInputStateCommand(inputStateCommand, inputState);
        return entity;
    }

    public static void ClearTouchInput(this InputContext context)
    {
        // Each value is removed only if present, so calling this with nothing set does nothing.
        if (context.hasInputMoveTarget)
        {
            context.RemoveInputMoveTarget();
        }

        if (context.hasInputSelectedGameEntity)
        {
            context.RemoveInputSelectedGameEntity();
        }
    }

    public static void ShowCursor(this InputContext context)
    {
        // Replace adds the cursor value when absent and overwrites it otherwise, so show and hide
        // work in any order.
        context.ReplaceCursor(true);
    }

    public static void HideCursor(this InputContext context)
    {
        context.ReplaceCursor(false);
    }
}
