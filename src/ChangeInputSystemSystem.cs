/*
 * Switches between the console and touch input features whenever the InputSystemType component is
 * added or replaced on the input context. The requested type is compared with the feature stored
 * as the active input system. Only when they differ is the old feature deactivated and torn down
 * and the new one reactivated and initialized. The cursor is then shown or hidden and the new
 * active feature is recorded.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class ChangeInputSystemSystem : ReactiveSystem<InputEntity>
{
    InputContext inputContext;

    public ChangeInputSystemSystem(Contexts contexts) : base(contexts.input) {
        inputContext = contexts.input;
    }

    protected override void Execute(List<InputEntity> entities) {
        foreach (var e in entities) {

            Debug.LogFormat("InputSystem changed to {0}", e.inputSystemType.value);

            if (e.inputSystemType.value == InputSystemType.Console) {
                // Comparing against the active feature turns a repeated request for the current
                // type into a no-op, so this path never initializes the same feature twice in a
                // row.
                if (inputContext.activeInputSystem.value != inputContext.inputSystem.console) {
                    DisableSystem(inputContext.inputSystem.touch);
                    EnableSystem(inputContext.inputSystem.console);
                    inputContext.HideCursor();
                    inputContext.ReplaceActiveInputSystem(inputContext.inputSystem.console);
                }
            }

            if (e.inputSystemType.value == InputSystemType.Touch) {
                if (inputContext.activeInputSystem.value != inputContext.inputSystem.touch) {
                    EnableSystem(inputContext.inputSystem.touch);
                    DisableSystem(inputContext.inputSystem.console);
                    inputContext.ShowCursor();
                    inputContext.ReplaceActiveInputSystem(inputContext.inputSystem.touch);
                }
            }
        }
    }

    protected override bool Filter(InputEntity entity) {
        return true;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.InputSystemType);
    }

    /// <summary>
    /// Deactivating stops the feature's reactive systems from collecting while it is off; TearDown
    /// then runs each of its tear-down systems, such as removing the Rewired delegates in the
    /// console feature.
    /// </summary>
    private void DisableSystem(Feature system) {
        system.DeactivateReactiveSystems();
        system.TearDown();
    }
    private void EnableSystem(Feature system) {
        system.ActivateReactiveSystems();
        system.Initialize();
    }
}
