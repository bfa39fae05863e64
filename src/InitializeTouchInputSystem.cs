/*
 * Drives touch input through TouchKit and the context's touchKitBridge. Initialization starts the
 * bridge and disables mouse and keyboard. Each frame, touches are updated by hand before the
 * bridge reads them. Tear-down clears any move target or selected entity before stopping the
 * bridge.
 */
using Entitas;
using Rewired;
using UnityEngine;

public class InitializeTouchInputSystem : IInitializeSystem, IExecuteSystem, ITearDownSystem
{
    private Contexts contexts;

    public InitializeTouchInputSystem(Contexts contexts) {
        this.contexts = contexts;

        // Auto-update is off so touches change only when Execute calls updateTouches, right before
        // the bridge consumes them.
        TouchKit.instance.shouldAutoUpdateTouches = false;
    }

    public void Initialize() {
        contexts.input.touchKitBridge.value.Initialize();

        // touch so no keyboard and mouse
        ReInput.controllers.Keyboard.enabled = false;
        ReInput.controllers.Mouse.enabled = false;
    }

    public void Execute() {
        TouchKit.updateTouches();
        contexts.input.touchKitBridge.value.Execute();
    }

    public void TearDown() {

        if (contexts.input.hasInputMoveTarget) {
            contexts.input.RemoveInputMoveTarget();
        }

        if (contexts.input.hasInputSelectedGameEntity) {
            contexts.input.RemoveInputSelectedGameEntity();
        }

        contexts.input.touchKitBridge.value.TearDown();
    }
}
