/*
 * Hides the mouse cursor after two seconds without movement while the cursor is enabled and shows
 * it again on any movement. It keeps the cursor hidden when disabled and always visible in touch
 * mode.
 */
using Entitas;
using UnityEngine;

public sealed class UpdateCursorVisibilitySystem : IExecuteSystem
{
    InputContext inputContext;

    private Vector3 lastMousePosition = new Vector3();
    private float mouseMovedTime = 0;

    private const float mouseHideTime = 2f;

    public UpdateCursorVisibilitySystem(Contexts contexts) {
        inputContext = contexts.input;
    }

    public void Execute() {
        if(inputContext.inputSystemType.value == InputSystemType.Touch) {
            Cursor.visible = true;
            return;
        }

        if(inputContext.cursor.enabled) {
            var hasMoved = Input.mousePosition != lastMousePosition;

            if(hasMoved) {
                mouseMovedTime = Time.time;
                Cursor.visible = true;
            } else if(Time.time > mouseMovedTime + mouseHideTime) {
                Cursor.visible = false;
            }
        } else {
            Cursor.visible = false;
        }
        lastMousePosition = Input.mousePosition;
    }
}
