/*
 * Tracks whether Unity reports the renderer visible to any camera. Every assignment to isVisible,
 * including manual ones and ones that do not change the value, dispatches the new value through
 * OnVisibilityChanged.
 */
using UnityEngine;
using Sigtrap.Relays;

[RequireComponent(typeof(Renderer))]
public class RendererVisibility : MonoBehaviour {
    private bool _isVisible;
    public Relay<bool> OnVisibilityChanged = new Relay<bool>();

    public bool isVisible {
        get { return _isVisible; }
        set {
            _isVisible = value;
            InvokeChangedEvent();
        }
    }

    void OnBecameVisible() {
        isVisible = true;
    }

    void OnBecameInvisible() {
        isVisible = false;
    }

    void InvokeChangedEvent() {
        OnVisibilityChanged.Dispatch(isVisible);
    }
}
