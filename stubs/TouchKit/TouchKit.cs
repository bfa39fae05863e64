// Stand-in for TouchKit (touch gesture library): the TouchKit component that feeds the touches
// of the screen to the gesture recognizers added to it. The stand-in's screen reports no touches,
// so the recognizers are kept but never fed.
using System.Collections.Generic;
using UnityEngine;

public class TouchKit : MonoBehaviour
{
    static TouchKit _instance;

    readonly List<TKAbstractGestureRecognizer> gestureRecognizers = new List<TKAbstractGestureRecognizer>();

    public Vector2 designTimeResolution;
    public bool shouldAutoUpdateTouches = true;

    /// <summary>The TouchKit in the scene, or a new one when the scene has none.</summary>
    public static TouchKit instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<TouchKit>();
            if (_instance == null) _instance = new GameObject("TouchKit").AddComponent<TouchKit>();
            return _instance;
        }
    }

    /// <summary>Screen pixels per centimetre, from the screen's dots per inch.</summary>
    public float ScreenPixelsPerCm
    {
        get { return Screen.dpi / 2.54f; }
    }

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (!instance.gestureRecognizers.Contains(recognizer)) instance.gestureRecognizers.Add(recognizer);
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        instance.gestureRecognizers.Remove(recognizer);
    }

    public static void removeAllGestureRecognizers()
    {
        instance.gestureRecognizers.Clear();
    }

    /// <summary>Reads the screen's touches and hands them to the recognizers: there are none.</summary>
    public static void updateTouches()
    {
    }
}
