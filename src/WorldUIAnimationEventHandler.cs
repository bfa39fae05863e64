/*
 * Forwards the show and hide animation events of a world-space UI clip to C# event subscribers.
 */
using System;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
public class WorldUIAnimationEventHandler : MonoBehaviour
{
    public event Action OnShow;
    public event Action OnHide;

    void AnimationEvent_OnShow()
    {
        // The event is null when it has no subscribers, so invoking it unchecked would throw.
        if(OnShow != null)
        {
            OnShow();
        }
    }

    void AnimationEvent_OnHide()
    {
        if(OnHide != null)
        {
            OnHide();
        }
    }
}
