/*
 * Recognizes a press-and-hold on player 1 followed by a slide. The touch must start inside an
 * inner circle around the player and stay there, within half a centimetre of where it began, until
 * a timer coroutine fires the triggered event. It can then slide into the ring between the outer
 * and maximum radii to pick a direction. Events report each stage to subscribers, and two relays
 * pass on the touches from a failed hold or a short tap. Radii are given at a design screen width
 * and scaled to the current screen on every use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Sigtrap.Relays;
using UnityEngine;

public class SkillUITouchRecognizer : TKAbstractGestureRecognizer
{
	public event Action<SkillUITouchRecognizer> gestureBeganEvent;
	public event Action<SkillUITouchRecognizer> gestureEndedEvent;
	public event Action<SkillUITouchRecognizer> gestureTriggeringEvent;
	public event Action<SkillUITouchRecognizer> gestureTriggeredEvent;
	public event Action<SkillUITouchRecognizer> gestureRecognizedEvent;
	public event Action<SkillUITouchRecognizer> gestureCompleteEvent;
	public event Action<SkillUITouchRecognizer> gestureCancelledEvent;

	/// <summary>
	/// Set to None at the start of each gesture and on every move outside the ring; listeners read
	/// it when the recognized and complete events fire.
	/// </summary>
	public SkillUIGestureRecognizer.SlideDirections slideDirection { get; private set; }
	public Relay<List<TKTouch>> touchesMovedHandover = new Relay<List<TKTouch>>();
	public Relay<Vector2> touchesEndedHandover = new Relay<Vector2>();

	#region Private Vars
	private Vector2 whereTouchBegan;
	private bool triggered = false;

	private float _scalingFactor;
	private Vector2 _designSize;
	private float _innerRadius;
	private float _outerRadius;
	private float _maxRadius;
	private float _uiScaling;
	private float _triggerTime; // time it takes to trigger gesture
	private float triggerTimeElapsed; // delta for triggering time
	/// <summary>
	/// Hold progress after the 0.1 s grace period, where 1 means triggered; exposed as triggerDelta
	/// and left at its last value when the timer stops.
	/// </summary>
	private float timeTriggerDelta; // actual delta for triggering time

	private Coroutine triggerCoroutine;

	#endregion

	public SkillUITouchRecognizer(Vector2 designSize, float triggerTime, float innerRadius, float outerRadius, float maxRadius)
	{
		_designSize = designSize;
		_triggerTime = triggerTime;
		_innerRadius = innerRadius;
		_outerRadius = outerRadius;
		_maxRadius = maxRadius;

		zIndex = 1;
	}

	#region Properties

	/// <summary>
	/// Screen width over design width, times the camera preset's skill UI factor. For example, a
	/// design width of 1920, a 960-pixel screen and a factor of 1 give 0.5, so an inner radius of
	/// 100 becomes 50 pixels.
	/// </summary>
	float scalingFactor
    {
        get { return Screen.width / _designSize.x * Contexts.sharedInstance.config.cameraPreset.value.uiScales.skillUI; }
    }

	float innerRadius
	{
		get { return _innerRadius * scalingFactor ; }
	}

	float outerRadius
	{
		get { return _outerRadius * scalingFactor; }
	}

	float maxRadius
	{
		get { return _maxRadius * scalingFactor; }
	}

	public float triggerDelta
	{
		get { return timeTriggerDelta; }
	}

	#endregion

	#region Gesture Recognizer

	internal override void fireRecognizedEvent()
	{
	}

	internal override bool touchesBegan(List<TKTouch> touches)
	{
		// The gesture is refused while any pause flag is set, when the pointer is over a UI
		// element, indoors, or with no attained spells.
		if (Contexts.sharedInstance.gameState.pause.flags != PauseFlags.None
			|| EventSystemUtils.IsPointerOverUIObject() || Contexts.sharedInstance.gameState.environment.value == CQ2.Environment.Interior|| Contexts.sharedInstance.gameState.spellsAttainedList.value.Count < 1)
        {
            return false;
        }
		if (state == TKGestureRecognizerState.Possible)
		{
			for (int i = 0; i < touches.Count; i++)
			{
				if (touches[i].phase == TouchPhase.Began)
				{
					_trackingTouches.Add(touches[i]);
				}
			}
			if (_trackingTouches.Count > 0)
            {

                // Only the first touch in the list is tested against the inner radius around the
                // player. On success the hold timer restarts, stopping any previous coroutine, so
                // at most one runs per recognizer.
                if (SkillUIGestureRecognizer.IsInsideCircle(touches[0].position, GetPlayerCenter(), innerRadius))
                {
                    state = TKGestureRecognizerState.Began;
                    triggered = false;
                    whereTouchBegan = touches[0].position;
                    slideDirection = SkillUIGestureRecognizer.SlideDirections.None;

                    if (gestureBeganEvent != null)
                        gestureBeganEvent(this);
                    if (triggerCoroutine != null)
                        TouchKit.instance.StopCoroutine(triggerCoroutine);
                    triggerCoroutine = TouchKit.instance.StartCoroutine(BeginTriggerTimer());
                    return true;
                }
            }
		}
		return false;
	}

	internal override void touchesMoved(List<TKTouch> touches)
	{
		if (state == TKGestureRecognizerState.Began || state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
		{
			TKTouch touch = touches[0];

            var playerCenter = GetPlayerCenter();
            // After triggering, every move re-evaluates the direction. It is set only while the
            // finger is outside the outer radius and inside the maximum radius, otherwise it stays
            // None, and listeners are told each time.
            if(triggered)
            {
                state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
                
                slideDirection = SkillUIGestureRecognizer.SlideDirections.None;

                if (SkillUIGestureRecognizer.IsOutsideCircle(touch.position, playerCenter, outerRadius) && SkillUIGestureRecognizer.IsInsideCircle(touch.position, playerCenter, maxRadius))
                    slideDirection = SkillUIGestureRecognizer.GetSlideDirection(playerCenter, touch.position);

                if (gestureRecognizedEvent != null)
                    gestureRecognizedEvent(this);
                
            }
            if(!triggered)
            {
                // Before triggering, moving beyond the hold threshold or out of the inner circle
                // fails the gesture: cancelled fires, the touches go to touchesMovedHandover, and
                // then ended fires.
                var shouldFail = !IsWithinHoldThreshold(touch.position) || SkillUIGestureRecognizer.IsOutsideCircle(touch.position, playerCenter, innerRadius);
                if (shouldFail)
                {
                    if (gestureCancelledEvent != null)
                        gestureCancelledEvent(this);
                    touchesMovedHandover.Dispatch(touches);

                    if (gestureEndedEvent != null)
                        gestureEndedEvent(this);

                    state = TKGestureRecognizerState.FailedOrEnded;
                }
            }
		}
	}

	internal override void touchesEnded(List<TKTouch> touches)
	{
		// Completion needs a move after triggering, which sets this state, and a release inside
		// the ring; releasing right after triggering without moving never completes.
		if (state == TKGestureRecognizerState.RecognizedAndStillRecognizing)
		{
			TKTouch touch = touches[0];
            var playerCenter = GetPlayerCenter();
            if (SkillUIGestureRecognizer.IsOutsideCircle(touch.position, playerCenter, outerRadius) && SkillUIGestureRecognizer.IsInsideCircle(touch.position, playerCenter, maxRadius))
            {
                slideDirection = SkillUIGestureRecognizer.GetSlideDirection(playerCenter, touch.position);
                if (gestureCompleteEvent != null)
                    gestureCompleteEvent(this);
            }
		}
        // Cancelled fires after every triggered release, including one that just completed. An
        // untriggered release inside the inner circle counts as a tap, and its position goes to
        // touchesEndedHandover.
        if(triggered)
        {
            if (gestureCancelledEvent != null)
                gestureCancelledEvent(this);
        }
		else
		{
			TKTouch touch = touches[0];
            var playerCenter = GetPlayerCenter();
            if (SkillUIGestureRecognizer.IsInsideCircle(touch.position, playerCenter, innerRadius))
				touchesEndedHandover.Dispatch(touch.position);
		}
		// Ended always fires last and leaves the recognizer failed until Reset returns it to
		// Possible.
		if (gestureEndedEvent != null)
			gestureEndedEvent(this);

		state = TKGestureRecognizerState.FailedOrEnded;
	}

	public void Reset()
	{
		state = TKGestureRecognizerState.Possible;
	}

	#endregion

	#region Logic and Events

	/// <summary>
	/// Aims at the vertical middle of player 0 by adding half its height, then converts to screen
	/// pixels through the ProCamera2D game camera; the depth component is dropped on return.
	/// </summary>
	private Vector2 GetPlayerCenter()
	{
		GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
		Vector3 pos = playerEntity.position.value;
		pos.y += playerEntity.size.value.y / 2;
        Vector3 ret = ProCamera2D.Instance.GameCamera.WorldToScreenPoint(pos);
		return ret;
	}

    /**
     * Returns false if the touch has moven beyond the bounds of the press threshold. Should only trigger on touchesMoved
     */
    bool IsWithinHoldThreshold(Vector2 whereTouchIs)
    {

		// Half a centimetre, compared after converting the pixel distance with TouchKit's
		// pixels-per-centimetre value.
		float thresholdX = 0.5f;

        float cm = Vector2.Distance(whereTouchIs, whereTouchBegan) / TouchKit.instance.ScreenPixelsPerCm;
		if (cm > thresholdX )
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Adds each frame's delta time until the gesture triggers or leaves Began and
    /// RecognizedAndStillRecognizing. Progress counts only after 0.1 s. With a trigger time of 0.5,
    /// triggering events fire every frame until 0.6 s have elapsed; then triggered is set, the
    /// triggered event fires once and the loop ends. A trigger time of zero gives infinite
    /// progress, so the gesture triggers on the first frame past 0.1 s.
    /// </summary>
    IEnumerator BeginTriggerTimer()
	{
        triggerTimeElapsed = 0;
        while ( (state == TKGestureRecognizerState.Began || state == TKGestureRecognizerState.RecognizedAndStillRecognizing) &&  !triggered)
        {
            triggerTimeElapsed += Time.deltaTime;
            if(triggerTimeElapsed > 0.1f)
            {
                timeTriggerDelta = (triggerTimeElapsed - 0.1f) / _triggerTime;
                if (timeTriggerDelta >= 1f)
                {
                    //trigger gesture
                    triggered = true;
                    if (gestureTriggeredEvent != null)
                        gestureTriggeredEvent(this);
                }
                else
                {
                    if (gestureTriggeringEvent != null)
                        gestureTriggeringEvent(this);
                }
            }
			yield return new WaitForEndOfFrame();
		}
    }
    #endregion
}
