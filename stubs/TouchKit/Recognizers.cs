// Stand-in for TouchKit's touches and gesture recognizers (touch gesture library): TKTouch,
// TKRect, the recognizer states, the abstract recognizer that src's recognizers derive from, and
// the tap recognizer. TouchKit calls the recognizers' touch handlers, which src's classes
// override, so they are internal abstract/virtual (the Stubs assembly lets Assembly-CSharp see them).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TKGestureRecognizerState { Possible, Began, RecognizedAndStillRecognizing, FailedOrEnded }

public class TKTouch
{
    public Vector2 position;
    public TouchPhase phase;
}

/// <summary>A screen rectangle in pixels.</summary>
public struct TKRect
{
    public float x;
    public float y;
    public float width;
    public float height;
}

public abstract class TKAbstractGestureRecognizer
{
    public bool enabled = true;
    public TKRect? boundaryFrame;
    public uint zIndex;
    public TKGestureRecognizerState state = TKGestureRecognizerState.Possible;

    protected bool alwaysSendTouchesMoved;
    protected List<TKTouch> _trackingTouches = new List<TKTouch>();

    /// <summary>The mean position of the touches being tracked.</summary>
    public Vector2 touchLocation()
    {
        float x = 0f, y = 0f;
        foreach (TKTouch t in _trackingTouches)
        {
            x += t.position.x;
            y += t.position.y;
        }
        int count = _trackingTouches.Count;
        return count > 0 ? new Vector2(x / count, y / count) : new Vector2(0f, 0f);
    }

    /// <summary>Drops the touches being tracked and waits for a new gesture.</summary>
    public void reset()
    {
        _trackingTouches.Clear();
        state = TKGestureRecognizerState.Possible;
    }

    internal abstract void fireRecognizedEvent();

    /// <summary>Whether the recognizer takes the new touches.</summary>
    internal abstract bool touchesBegan(List<TKTouch> touches);

    internal virtual void touchesMoved(List<TKTouch> touches)
    {
    }

    internal virtual void touchesEnded(List<TKTouch> touches)
    {
    }
}

/// <summary>Recognizes a number of quick taps that stay in place.</summary>
public class TKTapRecognizer : TKAbstractGestureRecognizer
{
    readonly float maxDurationForTapConsideration = 0.5f;
    readonly float maxDeltaMovementForTapConsideration = 1f;
    float touchBeganTime;
    Vector2 touchBeganPosition;
    int taps;

    public int numberOfTapsRequired = 1;

    public event Action<TKTapRecognizer> gestureRecognizedEvent;

    public TKTapRecognizer()
    {
    }

    /// <summary>A tap lasts at most maxDuration seconds and moves at most maxDeltaMovementInCm.</summary>
    public TKTapRecognizer(float maxDuration, float maxDeltaMovementInCm)
    {
        maxDurationForTapConsideration = maxDuration;
        maxDeltaMovementForTapConsideration = maxDeltaMovementInCm;
    }

    internal override void fireRecognizedEvent()
    {
        gestureRecognizedEvent?.Invoke(this);
    }

    internal override bool touchesBegan(List<TKTouch> touches)
    {
        if (touches.Count == 0 || touches[0].phase != TouchPhase.Began) return false;
        if (state == TKGestureRecognizerState.Possible) taps = 0;
        _trackingTouches.Clear();
        _trackingTouches.Add(touches[0]);
        touchBeganTime = Time.time;
        touchBeganPosition = touches[0].position;
        state = TKGestureRecognizerState.Began;
        return true;
    }

    internal override void touchesMoved(List<TKTouch> touches)
    {
        if (state == TKGestureRecognizerState.Began && touches.Count > 0 && MovedTooFar(touches[0].position))
            state = TKGestureRecognizerState.FailedOrEnded;
    }

    internal override void touchesEnded(List<TKTouch> touches)
    {
        if (state != TKGestureRecognizerState.Began) return;
        bool isTap = Time.time - touchBeganTime <= maxDurationForTapConsideration
            && (touches.Count == 0 || !MovedTooFar(touches[0].position));
        if (!isTap)
        {
            state = TKGestureRecognizerState.FailedOrEnded;
            return;
        }
        taps++;
        if (taps < numberOfTapsRequired) return;
        fireRecognizedEvent();
        taps = 0;
        state = TKGestureRecognizerState.Possible;
    }

    bool MovedTooFar(Vector2 position)
    {
        float dx = position.x - touchBeganPosition.x, dy = position.y - touchBeganPosition.y;
        return (float)Math.Sqrt(dx * dx + dy * dy) / TouchKit.instance.ScreenPixelsPerCm > maxDeltaMovementForTapConsideration;
    }
}
