/*
 * Plays instant color or scale changes on a UI graphic when its button is pressed or the pointer
 * enters or leaves it, using DOTween. Start fills in an unassigned graphic or button from the same
 * GameObject, registers the three callbacks, and caches the graphic's starting color and scale.
 * Each later animation resets to that cached baseline before it tweens. ExecuteAnimation chooses
 * the behaviour from the tuple tied to the event. A Scale animation remembers its factor, so a
 * later ReboundScale bounces from that scale and settles back on it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using Sirenix.OdinInspector;

[RequireComponent(typeof(UIButtonViewController))]
[RequireComponent(typeof(MaskableGraphic))]
public class ButtonAnimation : MonoBehaviour
{
    /// <summary>
    /// One setting per event; the inspector hides whichever value field the chosen type does not
    /// use.
    /// </summary>
    [System.Serializable]
    private class AnimationTuple
    {
        [HorizontalGroup("Tuple")]
        [LabelWidth(70)]
        public ButtonAnimationType type;

        [HorizontalGroup("Tuple")]
        [LabelWidth(70)]
        [HideIf("type", ButtonAnimationType.Color)]
        [HideIf("type", ButtonAnimationType.None)]
        public float scaleValue;

        [HorizontalGroup("Tuple")]
        [LabelWidth(70)]
        [HideIf("type", ButtonAnimationType.Scale)]
        [HideIf("type", ButtonAnimationType.ReboundScale)]
        [HideIf("type", ButtonAnimationType.None)]
        public Color colorValue;
    }

    /// <summary>
    /// None has no case in ExecuteAnimation's switch, so an event set to None does nothing.
    /// </summary>
    private enum ButtonAnimationType
    {
        None,
        Scale,
        Color,
        ReboundScale
    }

    // does not animate while unresponsive
    [HideInInspector]
    public bool isResponsive = true;

    [SerializeField]
    private AnimationTuple cursorEnter;
    [SerializeField]
    private AnimationTuple cursorExit;
    [SerializeField]
    private AnimationTuple buttonPressed;

    /// <summary>
    /// Overwritten in Start, so any value set in the inspector is replaced by the graphic's real
    /// starting scale.
    /// </summary>
    [SerializeField]
    private Vector3 cachedScale;
    [SerializeField]
    private Color cachedColor;

    [SerializeField]
    private MaskableGraphic targetImage;
    // animation is triggered based off this button's events
    [SerializeField]
    private UIButtonViewController sourceButton;

    private Sequence scaleSequence;
    /// <summary>
    /// Factor applied by the most recent Scale animation; it starts at 1, and ReboundScale starts
    /// from and returns to cachedScale times this factor.
    /// </summary>
    private float currentScaleModifier = 1f;

    AnimationTuple previousTuple;

    private void Start()
    {
        if (targetImage == null)
        {
            targetImage = GetComponent<MaskableGraphic>();
        }

        if (sourceButton == null)
        {
            sourceButton = GetComponent<UIButtonViewController>();
        }

        sourceButton.AddButtonPressed(ButtonPressedCallback);
        sourceButton.AddPointerEnterCallback(PointerEnterCallback);
        sourceButton.AddPointerExitCallback(PointerExitCallback);

        // Captured once after registration; every Color and Scale animation snaps back to these
        // values first, so tweens never stack on a changed state.
        cachedColor = targetImage.color;
        cachedScale = targetImage.transform.localScale;
    }

    // callback for when the button is pressed
    public void ButtonPressedCallback()
    {
        ExecuteAnimation(buttonPressed);
    }

    // callback for when the mouse cursor enters this button
    public void PointerEnterCallback()
    {
        ExecuteAnimation(cursorEnter);
    }

    // callback for when the mouse cursor exits this button
    public void PointerExitCallback()
    {
        ExecuteAnimation(cursorExit);
    }

    private void ExecuteAnimation(AnimationTuple tuple)
    {
        if (!isResponsive)
        {
            return;
        }

        switch (tuple.type)
        {
            case ButtonAnimationType.Color:
                // Kills running color tweens so they cannot overwrite the reset and the new color.
                targetImage.DOKill();
                targetImage.color = cachedColor;
                // A duration of 0 makes the change immediate; SetUpdate(true) lets it run while
                // Time.timeScale is 0.
                targetImage.DOColor(tuple.colorValue, 0).SetUpdate(true);
                break;
            case ButtonAnimationType.Scale:
                // The rebound sequence is killed as well as plain transform tweens, since either
                // could still be driving the scale.
                scaleSequence?.Kill();
                targetImage.transform.DOKill();
                targetImage.transform.localScale = cachedScale;
                targetImage.transform.DOScale(tuple.scaleValue, 0).SetUpdate(true);
                currentScaleModifier = tuple.scaleValue;
                break;
            case ButtonAnimationType.ReboundScale:
                scaleSequence?.Kill();
                targetImage.transform.DOKill();
                // Example: cachedScale 1, modifier 1.1 from a pointer-enter Scale, tuple 0.9: snap
                // to 1.1, shrink to 0.9 over 0.05s, hold 0.05s, then grow back to 1.1, the
                // localScale read when the sequence is built.
                targetImage.transform.localScale = cachedScale * currentScaleModifier;

                // OnComplete clears the reference so the next call does not try to kill a finished
                // sequence.
                scaleSequence = DOTween.Sequence().SetUpdate(true)
                                       .Append(targetImage.transform.DOScale(tuple.scaleValue * cachedScale, 0.05f))
                                       .AppendInterval(0.05f)
                                       .Append(targetImage.transform.DOScale(targetImage.transform.localScale, 0.05f))
                                       .OnComplete(() => scaleSequence = null);
                break;
        }
    }
}
