/*
 * Drives the touch-only radial spell menu. A touch recognizer raises gesture events, and this
 * component turns them into circle animations, a paused menu of four spell orbs, and a spell cast
 * for the direction the finger is released in. Initialize must run after Awake: it records the
 * screen centre and subscribes to game-over, environment, attained-spell and input-type changes,
 * and TearDown undoes those subscriptions and tears down the orbs. A hold that reaches the trigger
 * time opens the menu, slides highlight the orb in that direction, and completion or cancellation
 * closes it. The listener callbacks keep the GameObject active only under touch input, outside
 * interiors and with at least one attained spell.
 */
using System;
using System.Collections.Generic;
using CQ2;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Canvas on the same object, which Awake caches in canvas. The open/close animation relies
/// on an Animator bool named Open, and the four child orbs are taken in hierarchy order as Up,
/// Right, Down, Left.
/// </summary>
[RequireComponent(typeof(Canvas))]
public class SkillUI : MonoBehaviour, IGameOverListener, IEnvironmentListener, ISpellsAttainedListListener, IAnyInputSystemTypeListener
{
    /// <summary>
    /// Time taken to fade in/out the skill UI
    /// </summary>
    [Tooltip("Time taken to fade in/out the skill UI")]
    public float uiFadeTime = 0.25f;
    /// <summary>
    /// Seconds of hold the timer circle is paced against; OnGestureBegan grows that circle over 1.3
    /// times this value.
    /// </summary>
    public float triggerTime = 0.5f;
    public float maxRadius = 350f;
    /// <summary>
    /// When true, LateUpdate keeps the ring on player 1 every frame; OpenSkillUI still snaps it to
    /// the screen centre when the menu opens.
    /// </summary>
    public bool updateRingPosition;
	#region references
    private SkillOrb2[] orbs;
    [SerializeField]
    private CanvasGroup overlayCanvas;
    [SerializeField]
    private CanvasGroup backgroundCanvas; 
    public Canvas canvas;
    private Animator animator;
    private int openHash;
    /// <summary>
    /// Uniform scale from the camera preset's skill UI factor, applied to the overlay in Awake.
    /// </summary>
    private Vector3 desiredScale;
	#endregion
    /// <summary>
    /// Raised when the menu opens; onSkillUIClose fires only after the background fade-out
    /// finishes.
    /// </summary>
    public Relay onSkillUIOpen = new Relay();
    public Relay onSkillUIClose = new Relay();
    [SerializeField]
    private Image innerCircle;
    [SerializeField]
    private Image timerCircle;
    /// <summary>
    /// Resting scale of the inner circle, which is its authored scale times the camera preset's
    /// skill UI factor; gesture animations grow it to 1.1 times this and shrink it back.
    /// </summary>
    private Vector3 cachedInnerCircleScale;
    [Tooltip("Color used to highlight spell orbs when respective player is dead")]
    public Color deadDisabledColor;
    public Color enabledColor;
    public Color disabledColor;
    public Color highlightColor;
    private SkillUITouchRecognizer touchRecognizer;

    void Awake()
    {
        // Starts with the ring visible and the dimming background hidden until the menu opens.
        overlayCanvas.alpha = 1;
        backgroundCanvas.alpha = 0;
        animator = GetComponent<Animator>();
        openHash = Animator.StringToHash("Open");
        // Includes inactive children, in hierarchy order; orbs[0..3] must line up with the indices
        // from GetSkillIndexInDirection.
        orbs = GetComponentsInChildren<SkillOrb2>(true);
        foreach (SkillOrb2 orb in orbs)
        {
            orb.SetColors(enabledColor, disabledColor, deadDisabledColor, highlightColor);
        }
        // The inspector radius is tripled on every Awake, so the serialized value is a third of
        // the effective one.
        maxRadius *=3f;

        // iOS and Android get a stronger inner circle tint than other platforms; this overwrites
        // whatever colours were serialized.
        Platform runtimePlatform = Contexts.sharedInstance.config.platform.value;
        if (runtimePlatform == Platform.iOS || runtimePlatform == Platform.Android)
        {
            innerCircleColor = new Color32(0, 0, 0, 150);
            innerCirclePulseColor = new Color32(0, 0, 0, 255);
        }
        else
        {
            innerCircleColor = new Color(0,0,0, 50);
            innerCirclePulseColor = new Color(0, 0, 0, 120);
        }
        innerCircle.color = innerCircleColor;
        // Endless yoyo pulse between the two tints, 1.5 s each way; the gesture handlers kill this
        // tween and restart it.
        innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
        // The timer circle starts fully transparent and only appears while a hold is in progress.
        timerCircle.color = new Color32(255, 255, 255, 0);
        cachedInnerCircleScale = innerCircle.transform.localScale * Contexts.sharedInstance.config.cameraPreset.value.uiScales.skillUI;
        desiredScale = Vector3.one * Contexts.sharedInstance.config.cameraPreset.value.uiScales.skillUI;
        overlayCanvas.transform.localScale = desiredScale;
        innerCircle.transform.localScale = cachedInnerCircleScale;
        canvas = GetComponent<Canvas>();
    }
    public void Initialize()
    {
        // Half the main canvas pixel size gives the point OpenSkillUI moves the ring to.
        var screenWidth = Contexts.sharedInstance.gUI.gUIBase.value.mainCanvas.pixelRect.width / 2f;
        var screenHeight = Contexts.sharedInstance.gUI.gUIBase.value.mainCanvas.pixelRect.height / 2f;
        screenCenter = new Vector3(screenWidth, screenHeight);

        enabled = true;


        // Each listener added here has a matching removal in TearDown.
        Contexts.sharedInstance.gameState.gameOverEntity.AddGameOverListener(this);
        Contexts.sharedInstance.gameState.environmentEntity.AddEnvironmentListener(this);
        Contexts.sharedInstance.gameState.spellsAttainedListEntity.AddSpellsAttainedListListener(this);
        Contexts.sharedInstance.input.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
    }

    public void TearDown()
    {
        enabled = false;
        foreach (SkillOrb2 orb in orbs)
        {
            orb.TearDown();
        }
        Contexts.sharedInstance.gameState.gameOverEntity.RemoveGameOverListener(this);
        Contexts.sharedInstance.gameState.environmentEntity.RemoveEnvironmentListener(this);
        Contexts.sharedInstance.gameState.spellsAttainedListEntity.RemoveSpellsAttainedListListener(this);
        Contexts.sharedInstance.input.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
    }

    void LateUpdate()
    {
        // Running in LateUpdate means the player's position is read after this frame's Update
        // calls.
        if (!updateRingPosition)
        {
            return;
        }
        // Re-fetched every frame; a player with id 0 must exist while this runs.
        player1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var player1Position = player1Entity.position.value;
        var canvasXY = Contexts.sharedInstance.gUI.gUIBase.value.WorldToCanvasPoint(player1Position);
        (overlayCanvas.transform as RectTransform).position = canvasXY;
    }

    #region controller
    #region openclose
    /// <summary>
    /// Refreshes the orbs from player 1's equipped spells and centres the ring. It then starts the
    /// Open animation, fades in the raycast-blocking background, requests a full pause and sets
    /// skillUIShowing, which CloseSkillUI and OnGestureComplete both check.
    /// </summary>
    private void OpenSkillUI()
    {
        innerCircle.transform.localScale = Vector3.one * 1.1f;
        UpdateSkillOrbs();
        backgroundCanvas.blocksRaycasts = true;
        (overlayCanvas.transform as RectTransform).position = screenCenter;
        animator.SetBool(openHash, true);
        backgroundCanvas.DOKill();
        // SetUpdate(true) runs this fade on unscaled time, so Time.timeScale does not slow it; the
        // fade-in takes twice as long as the fade-out.
        backgroundCanvas.DOFade(1, uiFadeTime * 2f).SetUpdate(true);
        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Full);
        Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing = true;
        onSkillUIOpen.Dispatch();
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }
    /// <summary>
    /// May run more than once per gesture: touchesEnded raises complete and then cancelled, and a
    /// failed hold raises cancelled without the menu ever having opened.
    /// </summary>
    private void CloseSkillUI()
    {
        backgroundCanvas.blocksRaycasts = false;
        animator.SetBool(openHash, false);
        //only unpause if the skill system has paused the game
        Action onCloseSkillUI = () =>
        {
            onSkillUIClose.Dispatch();
        };
        // Killing the running fade-in keeps the two fades from fighting; the close relay fires
        // from the completion callback.
        backgroundCanvas.DOKill();
        backgroundCanvas.DOFade(0, uiFadeTime).OnComplete(() => { onCloseSkillUI(); });
        // The first close clears skillUIShowing, so a repeated close, or a close with no open
        // before it, sends no second unpause command.
        if (Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing)
        {
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
        }
        Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing = false;
    }
    #endregion
    #region helpers
    /// <summary>
    /// Returns the equipped spell for a cardinal direction from the cat or dog list, depending on
    /// which animal player 1 is; any other direction gives null.
    /// </summary>
    private SpellAttained GetSpellInDirection(SkillUIGestureRecognizer.SlideDirections direction)
    {
        int skillIndex = GetSkillIndexInDirection(direction);
        EquippedSpellsComponent equippedSpells = Contexts.sharedInstance.gameState.equippedSpells;

        if (skillIndex == -1) return null;
        if (Contexts.sharedInstance.gameState.isPlayer1Cat)
        {
            return equippedSpells.catSpells[skillIndex];
        }
        return equippedSpells.dogSpells[skillIndex];
    }
    private SkillOrb2 GetOrbInDirection(SkillUIGestureRecognizer.SlideDirections direction)
    {
        int skillIndex = GetSkillIndexInDirection(direction);
        if (skillIndex == -1) return null;
        return orbs[skillIndex];
    }
    /// <summary>
    /// Fills exactly four orbs, so both orbs and the equipped spell array need at least four
    /// entries; every orb starts unselected.
    /// </summary>
    private void UpdateSkillOrbs()
    {
        EquippedSpellsComponent equippedSpells = Contexts.sharedInstance.gameState.equippedSpells;
        SpellAttained[] playerSpells = Contexts.sharedInstance.gameState.isPlayer1Cat ? equippedSpells.catSpells : equippedSpells.dogSpells;
        for(int i =0;i < 4; i++)
        {
            orbs[i].SetSpell(playerSpells[i], 0);
            orbs[i].SetSelected(false);
        }
    }
    /// <summary>
    /// Maps Up, Right, Down and Left to 0 to 3; diagonals, combined flags and None give -1. For
    /// example, a slide to the right picks orbs[1] and spells[1].
    /// </summary>
    private int GetSkillIndexInDirection(SkillUIGestureRecognizer.SlideDirections direction)
    {
        switch (direction)
        {
            case SkillUIGestureRecognizer.SlideDirections.Up:
                return 0;
            case SkillUIGestureRecognizer.SlideDirections.Right:
                return 1;
            case SkillUIGestureRecognizer.SlideDirections.Down:
                return 2;
            case SkillUIGestureRecognizer.SlideDirections.Left:
                return 3;
            default:
                return -1;
        }
    }
    #endregion
    #endregion
    #region Touch Recognizer
    /** This has to do with the system controls UI. Currently not used
     *  due to no inventory. Leaving this code in confines it to
     *  PC/TouchScreen only */
    private void EnableUI(bool enable)
    {
        var pc = true;
        var current = Contexts.sharedInstance.input.inputSystemType.value;

        if (!pc && enable)
        {
            overlayCanvas.DOKill();
            overlayCanvas.DOFade(1, uiFadeTime).OnStart(() =>
            {
                overlayCanvas.gameObject.SetActive(true);
            });
            switch (current)
            {
                case InputSystemType.Touch:
                    TouchKit.addGestureRecognizer(touchRecognizer);
                    break;
            }
        }

        if (pc && !enable)
        {
            overlayCanvas.DOKill();
            overlayCanvas.DOFade(0, uiFadeTime).OnComplete(() =>
            {
                overlayCanvas.gameObject.SetActive(false);
            });
            switch (current)
            {
                case InputSystemType.Touch:
                    TouchKit.removeGestureRecognizer(touchRecognizer);
                    break;
            }
        }
    }

    private Vector3 screenCenter;
    private GameEntity player1Entity;

    /// <summary>
    /// Ignored unless input is in the world state, the game isn't over and this object is active.
    /// </summary>
    public void OnGestureBegan(SkillUITouchRecognizer obj)
    {
        if ((Contexts.sharedInstance.input.inputState.value != InputState.World)
            || Contexts.sharedInstance.gameState.gameOver.value
            || !gameObject.activeSelf) return;
        
        // Killing both the colour and transform tweens stops the idle pulse and any half-finished
        // gesture animation before the inner circle pops to 1.1 times its rest scale in 0.075 s at
        // full alpha.
        innerCircle.DOKill();
        innerCircle.transform.DOKill();
        innerCircle.transform.localScale = cachedInnerCircleScale;
        
        DOTween.Sequence()
            .Append(innerCircle.transform.DOScale(cachedInnerCircleScale * 1.1f, 0.075f).SetEase(Ease.InOutCirc))
            .Join(innerCircle.DOFade(1, 0.05f));
        timerCircle.DOKill();
        timerCircle.transform.DOKill();
        timerCircle.DOFade(1, 0.2f);
        // The timer circle grows from zero to the popped inner-circle size as a visual hold
        // indicator.
        timerCircle.transform.localScale = Vector3.zero;
        timerCircle.transform.DOScale(cachedInnerCircleScale * 1.1f, triggerTime * 1.3f);
    }

    /// <summary>
    /// Shrinks the inner circle back to rest at half alpha and restarts the idle pulse only once
    /// that sequence completes. The argument is unused, so OnGameOver can pass null.
    /// </summary>
    public void OnGestureEnded(SkillUITouchRecognizer obj)
    {
        innerCircle.DOKill();
        innerCircle.transform.DOKill();
        DOTween.Sequence()
            .Append(innerCircle.transform.DOScale(cachedInnerCircleScale, 0.075f).SetEase(Ease.Linear))
            .Join(innerCircle.DOFade(0.5f, 0.05f))
            .OnComplete(() => {
                innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
            });
        timerCircle.DOKill();
        timerCircle.DOFade(0, 0.1f);
    }

    /// <summary>
    /// Uses the same guards as OnGestureBegan. Opens the menu, sets the inner circle to half alpha
    /// at once with a zero duration, and hides the timer circle on unscaled time because a pause
    /// was just requested.
    /// </summary>
    public void OnGestureTriggered(SkillUITouchRecognizer obj)
    {
        if ((Contexts.sharedInstance.input.inputState.value != InputState.World)
            || Contexts.sharedInstance.gameState.gameOver.value
            || !gameObject.activeSelf) return;

        OpenSkillUI();
        innerCircle.DOKill();
        innerCircle.DOFade(0.5f, 0);
        timerCircle.DOKill();
        timerCircle.DOFade(0, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Called on every move after triggering. None, a diagonal or a direction without an orb leaves
    /// every orb unselected; otherwise only the orb in that direction is highlighted.
    /// </summary>
    public void OnGestureRecognized(SkillUITouchRecognizer obj)
    {

        SkillOrb2 orb = obj.slideDirection == SkillUIGestureRecognizer.SlideDirections.None
            ? null : GetOrbInDirection(obj.slideDirection);

        selectedOrb = orb;
        for (int i = 0; i < orbs.Length; i++)
        {            
            orbs[i].SetSelected(orbs[i] == orb ? true : false);
        }
    }

    private SkillOrb2 selectedOrb;

    [SerializeField]
    private Color innerCircleColor;
    [SerializeField]
    private Color innerCirclePulseColor;

    /// <summary>
    /// Casts only when a cardinal direction has an equipped spell and the menu is showing, using
    /// player id 0 and the spell's data and level. The menu closes and the idle pulse restarts
    /// whether or not a spell was cast.
    /// </summary>
    public void OnGestureComplete(SkillUITouchRecognizer obj)
    {
        SpellAttained spell = GetSpellInDirection(obj.slideDirection);
        if (spell != null && Contexts.sharedInstance.gUI.gUIBase.value.skillUIShowing)
        {
            SkillOrb2 orb = GetOrbInDirection(obj.slideDirection);
            var inputPlayer = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            Contexts.sharedInstance.combat.CreateSpellCommand(inputPlayer, spell.data, spell.level);
        }
        CloseSkillUI();

        innerCircle.DOKill();
        innerCircle.color = innerCircleColor;
        innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);

        timerCircle.DOKill();
        timerCircle.DOFade(0, 0.1f);
    }

    /// <summary>
    /// Closes the menu and restores the idle look. touchesEnded also raises this right after a
    /// completed gesture, and the skillUIShowing check in CloseSkillUI absorbs the repeat.
    /// </summary>
    public void OnGestureCancelled(SkillUITouchRecognizer obj)
    {
        CloseSkillUI();
        innerCircle.DOKill();
        innerCircle.color = innerCircleColor;
        innerCircle.DOColor(innerCirclePulseColor, 1.5f).SetEase(Ease.InQuint).SetLoops(-1, LoopType.Yoyo);
        timerCircle.DOKill();
        timerCircle.DOFade(0,0.1f);
    }
    #endregion
    /// <summary>
    /// Subscribes the six handlers defined here; the recognizer's triggering event is not
    /// subscribed. RemoveGestureCallbacks must receive the same recognizer to detach them.
    /// </summary>
    public void AddGestureCallbacks(SkillUITouchRecognizer recognizer)
    {
        recognizer.gestureBeganEvent += OnGestureBegan;
        recognizer.gestureEndedEvent += OnGestureEnded;
        recognizer.gestureTriggeredEvent += OnGestureTriggered;
        recognizer.gestureRecognizedEvent += OnGestureRecognized;
        recognizer.gestureCompleteEvent += OnGestureComplete;
        recognizer.gestureCancelledEvent += OnGestureCancelled;
    }
    public void RemoveGestureCallbacks(SkillUITouchRecognizer recognizer)
    {
        recognizer.gestureBeganEvent -= OnGestureBegan;
        recognizer.gestureEndedEvent -= OnGestureEnded;
        recognizer.gestureTriggeredEvent -= OnGestureTriggered;
        recognizer.gestureRecognizedEvent -= OnGestureRecognized;
        recognizer.gestureCompleteEvent -= OnGestureComplete;
        recognizer.gestureCancelledEvent -= OnGestureCancelled;
    }
    public void OnSwapOccurred()
    {
    }
    /// <summary>
    /// On game over only the ring visuals are reset, as if the touch had ended.
    /// </summary>
    void IGameOverListener.OnGameOver(GameStateEntity entity, bool value)
    {
        if(value)
            OnGestureEnded(null);
    }
    /// <summary>
    /// An interior environment or an empty spell list hides the UI; otherwise it shows only when
    /// touch is the input type.
    /// </summary>
    void IEnvironmentListener.OnEnvironment(GameStateEntity entity, CQ2.Environment value)
    {
        if (value == CQ2.Environment.Interior || Contexts.sharedInstance.gameState.spellsAttainedList.value.Count == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch);
        }
    }

    /// <summary>
    /// Acts only under touch input, showing the UI when at least one spell is attained; with other
    /// input types the active state is left as it is.
    /// </summary>
    void ISpellsAttainedListListener.OnSpellsAttainedList(GameStateEntity entity, List<SpellAttained> value)
    {
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch)
        {
            gameObject.SetActive(value.Count > 0);
        }
    }

    /// <summary>
    /// Shows the UI only for touch input with at least one attained spell; any other input type
    /// hides it.
    /// </summary>
    void IAnyInputSystemTypeListener.OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        gameObject.SetActive(value == InputSystemType.Touch && Contexts.sharedInstance.gameState.spellsAttainedList.value.Count > 0);
    }
}
