/*
 * Turns touch gestures into world input: taps and drags set a shared move target or select a
 * clickable entity, double taps turn the player and issue a directional attack, and taps while
 * input is off spawn a no-control effect. Awake builds four recognizers, Initialize registers them
 * with TouchKit and subscribes to input-state and input-system changes, and TearDown undoes both,
 * so Initialize must follow Awake and be paired with TearDown. The recognizer callbacks write the
 * move target and selected entity into the input context. Execute, called each frame from outside,
 * follows a held touch, keeps the marker transform on the selection and redraws the path lines.
 * Which recognizers run depends on the input state and on the input system being Touch.
 */
using System;
using System.Collections.Generic;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Handles all touch input from device screen using the TouchKit plugin.
/// May be convenient to have more than one depending on determined programming implementations.
/// </summary>
public class TouchKitBridge : MonoBehaviour, IKilledListener, IInputStateListener, IAnyInputSystemTypeListener
{
    /// <summary>
    /// The z = 0 plane, set in Awake; screen points are projected onto it to get world positions.
    /// </summary>
    private Plane XYPlane = new Plane();
    /// <summary>
    /// Single-slot buffers for the non-allocating casts, so only one hit is ever read.
    /// </summary>
    private RaycastHit2D[] moveCastResults = new RaycastHit2D[1];
    private RaycastHit[] hitInfo = new RaycastHit[1];

    // Single tap approach
    private const float DoubleTapDelay = 0.35f;
    /// <summary>
    /// Both constants go to the tap recognizer's constructor as its time and movement limits for a
    /// tap.
    /// </summary>
    private const float DoubleTapMaxDeltaMovementCm = 1f;

    private TKTapRecognizer doubleTapRecognizer;

    // Gestures
    private TouchMoveRecognizer touchMoveRecognizer;
    private SkillUITouchRecognizer skillUITouchRecognizer;
    /// <summary>
    /// Enabled only in the None input state, where a tap spawns a no-control effect instead of
    /// moving.
    /// </summary>
    private TKTapRecognizer cannotMoveRecognizer;

    // Visual Feedback
    public Transform moveTransform;
    public Transform moveMarkerTransform;
    public SpriteRenderer moveMarkerSprite;
    public Transform targetMarkerTransform;
    public SpriteRenderer targetMarkerSprite;
    public LineRenderer line1;
    public LineRenderer line2;
    /// <summary>
    /// Marker scales as authored, captured in Awake so each pop animation restarts from the base
    /// size.
    /// </summary>
    private Vector3 moveMarkerScale;
    private Vector3 targetMarkerScale;
    /// <summary>
    /// The first line segment uses the move or target colour; the part past an obstruction uses the
    /// matching blocked colour.
    /// </summary>
    public ColorData moveLineColor;
    public ColorData blockedMoveLineColor;
    public ColorData targetLineColor;
    public ColorData blockedTargetLineColor;

    // SkillUI
    [BoxGroup("SkillUI Settings")]
    public float triggerTime;

    /// <summary>
    /// These radii and triggerTime are read once in Awake to build the skill UI recognizer, so
    /// later edits do not reach it; Initialize also copies triggerTime to the skill UI.
    /// </summary>
    [BoxGroup("SkillUI Settings")]
    public float innerRadius;

    [BoxGroup("SkillUI Settings")]
    public float outerRadius;

    [BoxGroup("SkillUI Settings")]
    public float maxRadius;

    /// <summary>
    /// Set from a touch start until it ends or the input state changes; while set, Execute steers
    /// the move target to the pointer each frame.
    /// </summary>
    private bool touchBegan;

    private InputContext inputContext;
    private GUIContext guiContext;
    private int clickableLayerMask;
    private int terrainLayerMask;

    [SerializeField]
    private SoundData targetSelectSFX;

    /// <summary>
    /// Seconds since the current touch began; reset on touch start and advanced only by Execute
    /// while the state is World.
    /// </summary>
    private float elapsed;

    private void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
        guiContext = Contexts.sharedInstance.gUI;

        clickableLayerMask = Constants.LayerMask.Clickable;
        terrainLayerMask = Constants.LayerMask.PlayerMovementBoundary;

        // Pixel density copied from the plugin source code
        TouchKit.instance.designTimeResolution = new Vector2(Screen.width, Screen.height);

        // Input boundary restricts input within view region
        TKRect boundaryFrame = new TKRect();
        // The frame starts at y 63 and is 107 pixels shorter than the screen, so on a 1080-high
        // screen it spans y 63 to 1036; only the double-tap and move recognizers get it.
        int topBoundaryOffset = 63;
        int bottomBoundaryOffset = 44;
        // Bug(Conditional Canvas) : Touch input over UI objects are targeted to objects behind them as well.
        // Normal mouse input avoids using screen regions overlayed by UI elements, need to investigate conditional canvas interactions. e.g. EventSystem object
        boundaryFrame.x = 0f;
        boundaryFrame.y = topBoundaryOffset;
        boundaryFrame.width = Screen.width;
        boundaryFrame.height = Screen.height - topBoundaryOffset - bottomBoundaryOffset;

        // Double Tap
        doubleTapRecognizer = new TKTapRecognizer(DoubleTapDelay, DoubleTapMaxDeltaMovementCm);
        // OnDoubleTap then drops double taps that land over UI or come while the player cannot
        // move.
        doubleTapRecognizer.numberOfTapsRequired = 2;
        doubleTapRecognizer.gestureRecognizedEvent += OnDoubleTap;
        doubleTapRecognizer.boundaryFrame = boundaryFrame;
        
        // Reports the start, moves and end of one tracked touch, handled as tap, drag and release
        // below.
        touchMoveRecognizer = new TouchMoveRecognizer();
        touchMoveRecognizer.touchBegan += OnTouchBegan;
        touchMoveRecognizer.touchMoved += OnTouchMoved;
        touchMoveRecognizer.touchEnded += OnTouchEnded;
        touchMoveRecognizer.boundaryFrame = boundaryFrame;

        // Built with the inspector values as they stand at Awake; neither this nor the no-control
        // recognizer gets a boundary frame.
        skillUITouchRecognizer = new SkillUITouchRecognizer(new Vector2(1920, 1080), triggerTime, innerRadius, outerRadius, maxRadius);

        cannotMoveRecognizer = new TKTapRecognizer();
        cannotMoveRecognizer.gestureRecognizedEvent += CannotMoveRecognizer_GestureRecognizedEvent;

        // Three points through the origin along the X and Y axes define the plane z = 0.
        XYPlane.Set3Points(Vector3.right, Vector3.up, Vector3.zero);
        moveMarkerScale = moveMarkerTransform.localScale;
        targetMarkerScale = targetMarkerTransform.localScale;

        // Lines and markers stay hidden until a move or selection exists.
        line1.enabled = line2.enabled = false;
        HideMoveMarker();
        HideAttackTargetMarker();
    }

    /// <summary>
    /// Uses the recognizers built in Awake, and needs the GUI base in the GUI context to hook the
    /// skill UI.
    /// </summary>
    public void Initialize()
    {
        TouchKit.addGestureRecognizer(doubleTapRecognizer);
        TouchKit.addGestureRecognizer(touchMoveRecognizer);
        TouchKit.addGestureRecognizer(skillUITouchRecognizer);
        TouchKit.addGestureRecognizer(cannotMoveRecognizer);

        guiContext.gUIBase.value.hUDController.skillUI.AddGestureCallbacks(skillUITouchRecognizer);
        guiContext.gUIBase.value.hUDController.skillUI.triggerTime = triggerTime;

        skillUITouchRecognizer.touchesMovedHandover.AddListener(SkillUITouchMoveHandover);
        skillUITouchRecognizer.touchesEndedHandover.AddListener(SkillUITouchEndedHandover);

        // Recognizers are first set to match the current state; later changes come through
        // OnInputState and OnAnyInputSystemType.
        UpdateGestureRecognizers(Contexts.sharedInstance.input.inputState.value);

        inputContext.inputStateEntity.AddInputStateListener(this);
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
    }

    public void TearDown()
    {
        // Removes every recognizer registered with TouchKit, not only these four.
        TouchKit.removeAllGestureRecognizers();

        line1.enabled = line2.enabled = false;
        HideMoveMarker();
        HideAttackTargetMarker();

        guiContext.gUIBase.value.hUDController.skillUI.RemoveGestureCallbacks(skillUITouchRecognizer);

        skillUITouchRecognizer.touchesEndedHandover.RemoveListener(SkillUITouchEndedHandover);
        skillUITouchRecognizer.touchesMovedHandover.RemoveListener(SkillUITouchMoveHandover);

        // Listener removal is guarded by has-checks because those listener components may already
        // be gone.
        if (inputContext.inputSystemTypeEntity.hasAnyInputSystemTypeListener)
            inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);

        if (inputContext.inputStateEntity.hasInputStateListener)
            inputContext.inputStateEntity.RemoveInputStateListener(this);
    }

    /// <summary>
    /// Returns early outside the World state; elapsed advances before the player check, and nothing
    /// else runs without player 0.
    /// </summary>
    public void Execute()
    {
        if (Contexts.sharedInstance.input.inputState.value != InputState.World)
            return;

        elapsed += Time.deltaTime;

        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        if (player == null)
            return;
    
        if (touchBegan)
        {
            // A held touch keeps driving the move target to the first touch, or to the mouse when
            // there is no touch.
            Vector3 tap = Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition;
            ProcessTapMove(tap);
        }

        if (inputContext.hasInputSelectedGameEntity)
        {
            var e = inputContext.inputSelectedGameEntity.value;
            // Keeps the shared move transform on the selected entity, and drops a selection whose
            // entity has lost its position.
            if (e.hasPosition)
                moveTransform.position = e.position.value;
            else
                inputContext.RemoveInputSelectedGameEntity();
        }

        // Markers are hidden whenever the matching input component is gone, whatever removed it.
        if (inputContext.hasInputMoveTarget == false)
            HideMoveMarker();

        if (inputContext.hasInputSelectedGameEntity == false)
            HideAttackTargetMarker();

        DrawMoveLine();
    }

    /// <summary>
    /// A touch starting while the skill UI shows is ignored, and its moves and end are ignored too
    /// because touchBegan stays false.
    /// </summary>
    private void OnTouchBegan(TouchMoveRecognizer recognizer)
    {
        if (guiContext.gUIBase.value.skillUIShowing)
        {
            return;
        }

        touchBegan = true;
        elapsed = 0f;

        ProcessTap(recognizer.touchLocation());
    }

    private void OnTouchMoved(TouchMoveRecognizer recognizer)
    {
        if (guiContext.gUIBase.value.skillUIShowing)
        {
            return;
        }

        if (!touchBegan)
            return;

        // With a target selected, dragging switches to moving only once elapsed reaches 0.4 s: a
        // drag at 0.3 s keeps the target, one at 0.5 s drops it and moves to the touch.
        if (inputContext.hasInputSelectedGameEntity)
        {
            if (elapsed >= 0.4f)
            {
                Untarget();
                ShowMoveMarker(true);
                ProcessTapMove(recognizer.touchLocation());
            }
        }
        else
        {
            ProcessTapMove(recognizer.touchLocation());
        }
    }

    private void OnTouchEnded(TouchMoveRecognizer recognizer)
    {
        if (guiContext.gUIBase.value.skillUIShowing)
        {
            return;
        }

        // Releasing over a clickable entity selects it; releasing elsewhere leaves the current
        // move target as it is.
        if (touchBegan)
        {
            touchBegan = false;
            ProcessTapSelect(recognizer.lastTouchLocation);
        }
    }

    /// <summary>
    /// Tapping an entity selects it without moving; tapping empty ground clears any selection, pops
    /// the move marker and sets the move target.
    /// </summary>
    private void ProcessTap(Vector2 screenPoint)
    {
        Vector3 worldPoint = ScreenPointToWorldPoint(screenPoint);
        GameEntity entity = RaycastForTarget(screenPoint);
        if (entity != null)
        {
            DoSelect(entity);
        }
        else
        {
            Untarget();
            ShowMoveMarker(true);
            DoMove(worldPoint);
        }
    }

    private void DoSelect(GameEntity entity)
    {
        // Only a different entity counts as new; tapping the one already selected changes nothing
        // and plays no sound.
        bool newSelection = inputContext.hasInputSelectedGameEntity == false ||
                            (inputContext.hasInputSelectedGameEntity &&
                             inputContext.inputSelectedGameEntity.value != entity);

        if (newSelection)
        {
            ShowAttackTargetMarker(entity.unit.data.hitboxSize, true);
            HideMoveMarker();
            SetSelectedEntity(entity);

            Contexts.sharedInstance.audio.CreateSFX(targetSelectSFX);
        }
    }

    /// <summary>
    /// Each move reuses moveTransform as the target and only overwrites its position; tweens on the
    /// player's rigidbody are killed unless rolling. Requires player 0 to exist.
    /// </summary>
    private void DoMove(Vector3 worldPoint)
    {
        moveTransform.position = worldPoint;
        inputContext.ReplaceInputMoveTarget(moveTransform);

        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        if (!player.isRolling)
            player.rigidbody2D.value.DOKill();
    }

    /// <summary>
    /// Clears the selection and its marker only when something is selected.
    /// </summary>
    private void Untarget()
    {
        if (inputContext.hasInputSelectedGameEntity)
        {
            RemoveSelectedEntity();
            HideAttackTargetMarker();
        }
    }

    private void StopMove()
    {
        if (Contexts.sharedInstance.input.hasInputMoveTarget)
        {
            Contexts.sharedInstance.input.inputMoveTarget.value.position = transform.position;
            Contexts.sharedInstance.input.RemoveInputMoveTarget();
        }

        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        if (player != null)
            player.isMoving = false;

        HideMoveMarker();
        Untarget();
        HideAttackTargetMarker();

        line1.enabled = line2.enabled = false;
        touchBegan = false;
    }

    private void ProcessTapSelect(Vector2 screenPoint)
    {
        GameEntity entity = RaycastForTarget(screenPoint);
        if (entity != null)
            DoSelect(entity);
    }

    private void ProcessTapMove(Vector2 screenPoint)
    {
        Vector3 worldPoint = ScreenPointToWorldPoint(screenPoint);
        DoMove(worldPoint);
    }

    /// <summary>
    /// Double taps over UI or while the player has the CannotMove flag do nothing.
    /// </summary>
    private void OnDoubleTap(TKTapRecognizer recognizer)
    {
        if(EventSystemUtils.IsPointerOverUIObject() || CannotMove())
        {
            return;
        }

        ProcessDoubleTap(recognizer.touchLocation());
    }

    /// <summary>
    /// Annoying Case: If the double tap is over an entity, keep its selection status if direct interaction.
    /// Otherwise, override the current input type.
    /// </summary>
    private void ProcessDoubleTap(Vector2 screenPoint)
    {
        Vector3 worldPoint = ScreenPointToWorldPoint(screenPoint);

        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        bool canOverridePlayerFacing = true;
        GameEntity target = RaycastForTarget(screenPoint);

        if (target != null)
        {
            const float MinimumTargetSelfInteractionDist = 0.5f;
            // Compares squared distance to 0.5, so targets within about 0.71 units count as
            // natural: one 0.6 away (0.36) is treated like no target and the player turns and
            // attacks, one 2 away (4) is selected instead.
            bool isNaturalSelection = (player.position.value - target.position.value).sqrMagnitude <= MinimumTargetSelfInteractionDist;
            if (!isNaturalSelection)
            {
                canOverridePlayerFacing = false;
                DoSelect(target);
            }
        }
        
        if (canOverridePlayerFacing)
        {
            // Facing points from the player's view toward the tap, and a DirectionalAttack action
            // is created for player 0 before moving there.
            player.facing.value = (worldPoint - player.view.transform.position).normalized;
            Contexts.sharedInstance.input.CreateInputAction(0, InputCommand.DirectionalAttack);
            DoMove(worldPoint);
        }
    }

    private void ShowMoveMarker(bool animate)
    {
        moveMarkerSprite.enabled = true;

        if (animate)
        {
            Transform marker = moveMarkerTransform;
            // Old tweens are killed and the scale reset first, so repeated taps pop from 1× to
            // 1.45× of the base over 0.175 s and back in 0.075 s.
            DOTween.Kill(marker);
            // Capture scale pre-MoveMarker sizes on right click, otherwise diminishing size after multiple right-clicks
            marker.localScale = moveMarkerScale;
            Vector3 scale = marker.localScale;
            Vector3 peakScale = scale * 1.45f;
            DOTween.Sequence()
                .Append(marker.DOScale(peakScale, 0.175f).SetEase(Ease.InQuad))
                .Append(marker.DOScale(scale, 0.075f).SetEase(Ease.Linear))
                .SetTarget(marker);
        }
    }

    private void HideMoveMarker()
    {
        moveMarkerSprite.enabled = false;
    }

    private void ShowAttackTargetMarker(float hitboxSize, bool animate)
    {
        targetMarkerSprite.enabled = true;

        if (animate)
        {
            Transform marker = targetMarkerTransform;
            DOTween.Kill(marker);

            // Marker size is twice the hitbox, capped by the config: hitbox 0.6 with a cap of 2
            // gives 1.2, popping to 1.74 times the base scale.
            float maxScale = Mathf.Min(Contexts.sharedInstance.config.gameConfig.value.interfaceSettings.redMarkerMaxScale, hitboxSize * 2f);
            Vector3 scale = targetMarkerScale * maxScale;
            marker.localScale = scale;

            Vector3 peakScale = scale * 1.45f;
            // After the pop, an endless yoyo between the scale and 1.1× of it runs on the marker
            // transform; the Kill on the next show stops it, hiding does not.
            DOTween.Sequence()
                .Append(marker.DOScale(peakScale, 0.175f).SetEase(Ease.InQuad))
                .Append(marker.DOScale(scale, 0.075f).SetEase(Ease.Linear))
                .OnComplete(() => { marker.DOScale(scale * 1.1f, 0.25f).SetLoops(-1, LoopType.Yoyo); })
                .SetTarget(marker);
        }
    }

    private void HideAttackTargetMarker()
    {
        targetMarkerSprite.enabled = false;
    }

    /// <summary>
    /// The killed listener is attached only to the current selection, so this runs when it dies:
    /// selection and move target are dropped and the move transform is parked on player 0.
    /// </summary>
    public void OnKilled(GameEntity entity)
    {
        RemoveSelectedEntity();
        HideAttackTargetMarker();

        if (inputContext.hasInputMoveTarget)
            inputContext.RemoveInputMoveTarget();

        HideMoveMarker();

        var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        moveTransform.position = player.position.value;
    }

    /// <summary>
    /// Moves the killed listener from the previous selection to the new one so the previous one
    /// stops reporting its death.
    /// </summary>
    private void SetSelectedEntity(GameEntity e)
    {
        if (inputContext.hasInputSelectedGameEntity)
            inputContext.inputSelectedGameEntity.value.RemoveKilledListener(this);

        inputContext.ReplaceInputSelectedGameEntity(e);
        inputContext.inputSelectedGameEntity.value.AddKilledListener(this);
    }

    private void RemoveSelectedEntity()
    {
        if (inputContext.hasInputSelectedGameEntity)
        {
            // A killed entity or one without listeners is left alone; the selection component is
            // removed either way.
            if (inputContext.inputSelectedGameEntity.value.isKilled == false &&
                inputContext.inputSelectedGameEntity.value.hasKilledListener)
            {
                inputContext.inputSelectedGameEntity.value.RemoveKilledListener(this);
            }
            inputContext.RemoveInputSelectedGameEntity();
        }
    }

    /// <summary>
    /// Touches handed back by the skill UI's moved event restart normal touch handling at the move
    /// recognizer's current location.
    /// </summary>
    private void SkillUITouchMoveHandover(List<TKTouch> touches)
    {
        // Handle it as normal touchBegan event
        OnTouchBegan(touchMoveRecognizer);
    }

    /// <summary>
    /// Unlike OnTouchBegan, this skips the skillUIShowing check, so a handed-over release still
    /// counts as a tap and starts tracking.
    /// </summary>
    private void SkillUITouchEndedHandover(Vector2 touchLocation)
    {
        // Handle it as regular single tap event
        touchBegan = true;
        elapsed = 0f;

        ProcessTap(touchLocation);
    }
    
    /// <summary>
    /// Everything is disabled and the move recognizer reset first, dropping a touch in progress;
    /// re-enabling happens only for the Touch input system: three recognizers in World, the
    /// no-control tap in None, none in UI or Minimap.
    /// </summary>
    private void UpdateGestureRecognizers(InputState inputState)
    {
        doubleTapRecognizer.enabled = false;
        touchMoveRecognizer.enabled = false;
        touchMoveRecognizer.reset();
        skillUITouchRecognizer.enabled = false;
        cannotMoveRecognizer.enabled = false;

        if (inputContext.inputSystemType.value != InputSystemType.Touch)
            return;

        switch (inputState)
        {
            case InputState.UI:
                break;
            case InputState.World:
                doubleTapRecognizer.enabled = true;
                touchMoveRecognizer.enabled = true;
                skillUITouchRecognizer.enabled = true;
                break;
            case InputState.Minimap:
                break;
            case InputState.None:
                cannotMoveRecognizer.enabled = true;
                break;
        }
    }

    /// <summary>
    /// Any state change clears touch input and visuals and ends tracking, so a held touch does not
    /// carry into the new state.
    /// </summary>
    public void OnInputState(InputEntity entity, InputState value)
    {
        UpdateGestureRecognizers(value);
        // Revert movements to safety
        inputContext.ClearTouchInput();
        HideMoveMarker();
        HideAttackTargetMarker();
        line1.enabled = line2.enabled = false;
        touchBegan = false;
    }

    private GameEntity RaycastForTarget(Vector2 screenPoint)
    {
        Ray ray = ProCamera2D.Instance.GameCamera.ScreenPointToRay(screenPoint);
        // Casts up to 50 units in 3D physics on the Clickable mask and maps the collider's
        // GameObject to its linked entity; a link to a non-game entity gives null.
        int hits = Physics.RaycastNonAlloc(ray, hitInfo, 50f, clickableLayerMask);
        if (hits > 0)
            return hitInfo[0].collider.gameObject.GetEntityLink().entity as GameEntity;
        else
            return null;
    }

    private void DrawMoveLine()
    {
        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        if (inputContext.hasInputMoveTarget || inputContext.hasInputSelectedGameEntity)
        {
            Vector3 p0 = player.view.transform.position;

            bool isTargetSelected = inputContext.hasInputSelectedGameEntity;

            Vector3 p1, diff, lastMovementLineEnd;
            float distance;

            //We need to split the lines up because we may be far away from the boundary, or
            //be very close to it already. The start and end positions will not be the same.
            //
            //Things get complex when the player is very close, but we need to draw the line regardless
            //not just along the player->target part, but all the parts in between until the collision point.
            if (isTargetSelected)
            {
                GameEntity target = inputContext.inputSelectedGameEntity.value;
                p1 = target.position.value;
                diff = p1 - p0;
                distance = diff.magnitude;
                // Ends short of the target by its hitbox size: distance 5 with hitbox 1 gives t =
                // 0.8, 4 units from the player.
                lastMovementLineEnd = Vector3.Lerp(p0, p1, (distance - target.unit.data.hitboxSize) / distance);
            }
            else
            {
                p1 = moveTransform.position;
                diff = p1 - p0;
                distance = diff.magnitude;
                // Stops 0.25 units before the move point: distance 2 gives t = 0.875.
                lastMovementLineEnd = Vector3.Lerp(p0, p1, (distance - 0.25f) /*move arrow size*/ / distance);
            }

            line1.startColor = line1.endColor = isTargetSelected ? targetLineColor.color : moveLineColor.color;

            // With the WaterWalk royal art the mask that allows water walking is used.
            int terrainLayer = Utils.HasRoyalArtsFlag(Contexts.sharedInstance.gameState.royalArtsFlags.value, RoyalArtsFlags.WaterWalk)
                ? Constants.LayerMask.PlayerMovementBoundaryWithWaterwalk
                : Constants.LayerMask.PlayerMovementBoundary;

            // Sweeps a circle of the player's mover size along the whole path; the first hit
            // splits the line in two.
            int obstructions = Physics2D.CircleCastNonAlloc(p0, player.unit.data.moverSize, diff / distance, moveCastResults, distance, terrainLayer);
            if (obstructions > 0)
            {
                // centroid is the circle's centre at contact; line1 runs from the player to it,
                // line2 from it to the end in the blocked colour.
                Vector2 cross = moveCastResults[0].centroid;
                line1.enabled = true;
                line1.SetPosition(0, p0);
                line1.SetPosition(1, cross);

                line2.enabled = true;
                line2.SetPosition(0, cross);
                line2.SetPosition(1, lastMovementLineEnd);
                line2.startColor = line2.endColor = isTargetSelected ? blockedTargetLineColor.color : blockedMoveLineColor.color;
            }
            else
            {
                line1.enabled = true;
                line1.SetPosition(0, p0);
                line1.SetPosition(1, lastMovementLineEnd);
                line2.enabled = false;
            }
        }
        else
        {
            line1.enabled = false;
            line2.enabled = false;
        }
    }
    
    /// <summary>
    /// In the None state a tap spawns the configured no-control effect at its world point.
    /// </summary>
    private void CannotMoveRecognizer_GestureRecognizedEvent(TKTapRecognizer obj)
    {
        Vector3 worldPoint = ScreenPointToWorldPoint(obj.touchLocation());
        Contexts.sharedInstance.game.CreateVFX(SingletonScriptableObject<InventoryConfig>.Instance.touchUI.noControlVFX, worldPoint);
    }

    /// <summary>
    /// Intersects the camera ray with z = 0; a ray parallel to or pointing away from the plane
    /// gives Vector3.zero.
    /// </summary>
    private Vector3 ScreenPointToWorldPoint(Vector2 screenPoint)
    {
        Ray ray = ProCamera2D.Instance.GameCamera.ScreenPointToRay(screenPoint);
        float dist;
        if (XYPlane.Raycast(ray, out dist)) return ray.GetPoint(dist);
        else return default(Vector3);
    }

    /// <summary>
    /// Switching input system re-evaluates recognizers for the current state, leaving all disabled
    /// unless it is Touch.
    /// </summary>
    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        UpdateGestureRecognizers(Contexts.sharedInstance.input.inputState.value);
    }

    /// <summary>
    /// Requires player 0 to exist.
    /// </summary>
    private bool CannotMove()
    {
        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        return player.unitFlags.value.HasUnitFlag(UnitFlags.CannotMove);
    }
}

/// <summary>
/// Tracks one touch and raises begin, move and end events, never firing the recognized event;
/// TouchKitBridge listens to all three.
/// </summary>
public class TouchMoveRecognizer : TKAbstractGestureRecognizer
{
    /// <summary>
    /// Empty default handlers let the events be raised without a subscriber check.
    /// </summary>
    public event Action<TouchMoveRecognizer> touchBegan = delegate { };
    public event Action<TouchMoveRecognizer> touchMoved = delegate { };
    public event Action<TouchMoveRecognizer> touchEnded = delegate { };
    /// <summary>
    /// Updated on begin, on each move and on end, where it takes the first ending touch's position.
    /// </summary>
    public Vector2 lastTouchLocation { get; private set; }

    public TouchMoveRecognizer()
    {
        this.alwaysSendTouchesMoved = true;
    }

    internal override void fireRecognizedEvent()
    {
        // Override does nothing
    }

    internal override bool touchesBegan(List<TKTouch> touches)
    {
        // Touches starting over UI are refused and leave the state unchanged.
        if (EventSystemUtils.IsPointerOverUIObject())
            return false;

        // Starts only from Possible: tracks the first touch in its Began phase, then marks the
        // gesture Began and reports it.
        if (state == TKGestureRecognizerState.Possible)
        {
            for (var i = 0; i < touches.Count; i++)
            {
                var touch = touches[i];
                if (touch.phase != TouchPhase.Began)
                {
                    continue;
                }
                _trackingTouches.Add(touch);
                if (_trackingTouches.Count == 1)
                    break;
            }
            state = TKGestureRecognizerState.Began;
            lastTouchLocation = touchLocation();
            touchBegan(this);
            return true;
        }
        return false;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        // Each moved call marks the gesture as ongoing and reports the new location.
        state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
        lastTouchLocation = touchLocation();
        touchMoved(this);
    }

    internal override void touchesEnded(List<TKTouch> touches)
    {
        // With no ending touch supplied, the last known location is kept.
        state = TKGestureRecognizerState.FailedOrEnded;
        if (touches.Count > 0)
            lastTouchLocation = touches[0].position;

        touchEnded(this);
    }
}
