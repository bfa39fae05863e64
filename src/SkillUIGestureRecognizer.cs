/*
 * Supplies the geometry for the skill touch gesture: a flags enum of slide directions and static
 * helpers that classify a slide by its angle and test points against circles. GetSlideDirection
 * only ever returns one of the four cardinal values or None.
 */
using System;
using UnityEngine;

/**
 *  This base class that forms SLIDE skill UI gestures.
 */
public abstract class SkillUIGestureRecognizer
{
    /// <summary>
    /// Each of the eight basic directions is its own bit, so the named groups are unions that can
    /// be tested with a bitwise and or HasFlag; None is zero.
    /// </summary>
    [Flags]
    public enum SlideDirections
    {
        Left               = 1 << 0,
        Right              = 1 << 1,
        Up                 = 1 << 2,
        Down               = 1 << 3,
        UpLeft             = 1 << 4,
        DownLeft           = 1 << 5,
        UpRight            = 1 << 6,
        DownRight          = 1 << 7,

        Horizontal         = Left | Right,
        Vertical           = Up | Down,
        Cardinal           = Horizontal | Vertical,

        DiagonalUp         = UpLeft | UpRight,
        DiagonalDown       = DownLeft | DownRight,
        DiagonalLeft       = UpLeft | DownLeft,
        DiagonalRight      = UpRight | DownRight,
        Diagonal           = DiagonalUp | DiagonalDown,

        RightSide          = Right | DiagonalRight,
        LeftSide           = Left | DiagonalLeft,
        TopSide            = Up | DiagonalUp,
        BottomSide         = Down | DiagonalDown,

        UpRightUp          = Up | UpRight,
        UpRightRight       = Right | UpRight,
        DownRightRight     = Right | DownRight,
        DownRightDown      = Down | DownRight,
        DownLeftDown       = Down | DownLeft,
        DownLeftLeft       = Left | DownLeft,
        UpLeftLeft         = Left | UpLeft,
        UpLeftUp           = Up | UpLeft,

        None               = 0,
        All                = Cardinal | Diagonal
    }

    /**
	 * calculates the direction of the slide formed by the two points.
	 */
	public static SlideDirections GetSlideDirection(Vector2 startPoint, Vector2 endPoint)
    {
        // Turns the slide into a 0 to 360 angle that grows clockwise from the positive x axis,
        // with y pointing up as in screen space. For example, a slide straight up gives an Atan2
        // of 90, which becomes 270 and maps to Up.
        var slideVector = (endPoint - startPoint).normalized;
        var angle = Mathf.Atan2(slideVector.y, slideVector.x) * Mathf.Rad2Deg;

        if(angle < 0)
        {
            angle = 360f + angle;
        }
        angle = 360 - angle;

        //calc quadrant
        SlideDirections quadrant = SlideDirections.None;
        // Each direction spans 80 degrees, with 10-degree dead zones such as 40 to 50 or 130 to
        // 140 that return None. A zero-length slide normalizes to zero, Atan2 gives 0, the angle
        // becomes 360, and the slide counts as Right.
        if (angle >= 50f && angle <= 130f)
        {
            quadrant = SlideDirections.Down;
        }
        else if (angle >= 140f && angle <= 220f)
        {
            quadrant = SlideDirections.Left;
        }
        else if (angle >= 230f && angle <= 310f)
        {
            quadrant = SlideDirections.Up;
        }
        else if (angle >= 320f || angle <= 40f)
        {
            quadrant = SlideDirections.Right;
        }
        return quadrant;
    }

    /// <summary>
    /// Compares squared distances to avoid a square root. A point exactly on the circle counts as
    /// inside, and IsOutsideCircle is the exact complement.
    /// </summary>
    public static bool IsInsideCircle(Vector2 whereTouchIs, Vector2 center, float r)
    {
        float deltaX = whereTouchIs.x - center.x;
        float deltaY = whereTouchIs.y - center.y;
        return (deltaX * deltaX) + (deltaY * deltaY) <= (r * r);
    }

    public static bool IsOutsideCircle(Vector2 whereTouchIs, Vector2 center, float r)
    {
        float deltaX = whereTouchIs.x - center.x;
        float deltaY = whereTouchIs.y - center.y;
        return (deltaX * deltaX) + (deltaY * deltaY) > (r * r);
    }
}
