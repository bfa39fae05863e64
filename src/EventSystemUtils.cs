using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lets touch and mouse handlers ignore input that lands on the UI.
/// </summary>
public static class EventSystemUtils
{
    static readonly List<RaycastResult> results = new List<RaycastResult>();

    /// <summary>
    /// Whether the first touch, or the mouse when there is no touch, is over a UI object.
    /// </summary>
    public static bool IsPointerOverUIObject()
    {
        var eventSystem = EventSystem.current;
        if (eventSystem == null)
        {
            return false;
        }

        var eventData = new PointerEventData(eventSystem);
        eventData.position = Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition;

        results.Clear();
        eventSystem.RaycastAll(eventData, results);

        return results.Count > 0;
    }
}
