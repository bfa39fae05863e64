/*
 * Maps the Cursor component's enabled flag to the cursor lock state: unlocked when enabled, locked
 * otherwise. In touch mode, Initialize sets the flag on and deactivates the system, and Execute
 * always unlocks. Visibility is handled separately by UpdateCursorVisibilitySystem.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public sealed class UpdateCursorStateSystem : ReactiveSystem<InputEntity>, IInitializeSystem, ITearDownSystem
{
    InputContext inputContext;

    public UpdateCursorStateSystem(Contexts contexts) : base(contexts.input) {
        inputContext = contexts.input;
    }

    public void Initialize() {
        if(inputContext.inputSystemType.value == InputSystemType.Touch) {
            inputContext.ReplaceCursor(true);
            // Deactivating stops collection, so the Replace just above is not acted on by this
            // system.
            this.Deactivate();
        } else {
            inputContext.ReplaceCursor(false);
        }
    }

    public void TearDown() {

    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) {
        return context.CreateCollector(InputMatcher.Cursor);
    }

    protected override bool Filter(InputEntity entity) {
        return true;
    }

    protected override void Execute(List<InputEntity> entities) {
        if(inputContext.inputSystemType.value == InputSystemType.Touch) {
            ShowCursor();
            return;
        }

        // If several cursor entities are collected, the last one decides the lock state.
        foreach (var e in entities) {
            if (e.cursor.enabled) {
                ShowCursor();
            } else {
                HideCursor();
            }
        }
    }

    private void HideCursor() {
        Cursor.lockState = CursorLockMode.Locked;
    }

    private void ShowCursor() {
        Cursor.lockState = CursorLockMode.None;
    }

    private void CenterCursor() {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.lockState = CursorLockMode.None;
    }
}
