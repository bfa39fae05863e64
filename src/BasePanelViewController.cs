/*
 * Base class for UI panels. Subclasses override Show, Hide and ProcessInput, and Hide sends the
 * panel's OnHidePanel relay. A listener on that relay gets this panel and a completion callback to
 * run when hiding is done. That callback fires closePanelCallback and then clears it, so close
 * callbacks added with AddPanelCloseCallback run once per hide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Sirenix.OdinInspector;
using Sigtrap.Relays;
using DG.Tweening;

public class BasePanelViewController : MonoBehaviour {
    [Required]
    public Canvas baseCanvas;
    [Required]
    public CanvasGroup baseCanvasGroup;

    public bool ownFadeTime;
    [ShowIf("ownFadeTime", true)]
    public float fadeTime;

    public InputState activeInputState;
    public bool hideAllPanelsWhenShowing;

    public Relay<BasePanelViewController, TweenCallback> OnHidePanel = new Relay<BasePanelViewController, TweenCallback>();
    public Relay closePanelCallback = new Relay();

    public virtual void ProcessInput(int playerID, UIInputActions action) { }

    public virtual void Show() {
    }

    public virtual void Hide() {
        // Hiding only dispatches and leaves the canvas alone. An OnHidePanel listener must invoke
        // the passed callback, or close callbacks never run.
        OnHidePanel.Dispatch(this, HideCompleteCallback);
    }

    protected virtual void HideCompleteCallback() {
        closePanelCallback.Dispatch();
        closePanelCallback.RemoveAll();
    }

    public void AddPanelCloseCallback(System.Action callback) {
        if (callback == null)
            return;

        closePanelCallback.AddListener(callback, false);
    }
}
