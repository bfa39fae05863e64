/*
 * Sets the draw order of a quest prop's World-layer sprites and sorting groups once from their
 * height, then hides the prop until PlayAnimation shows it and queues a callback. OnAnimationEnd
 * runs every queued callback once and hides the prop again.
 */
using System;
using UnityEngine;
using Sigtrap.Relays;
using Sirenix.OdinInspector;

[RequireComponent(typeof(Animation))]
public class AnimatedQuestObject : MonoBehaviour
{
    SpriteRenderer[] renderers;

    [ReadOnly] public new Animation animation;

    Relay relay = new Relay();

    void Awake()
    {
        renderers = GetComponentsInChildren<SpriteRenderer>(true);

        foreach(var sr in renderers)
        {
            if (sr.sortingLayerID == Constants.SortingLayer.World)
            {
                // Order comes from world y at Awake only, so moving the object later leaves its
                // draw order unchanged.
                sr.sortingOrder = Formula.GetSortingOrder(sr.transform.position.y);
            }
        }

        var sortingGroups = GetComponentsInChildren<UnityEngine.Rendering.SortingGroup>(true);
        foreach(var sg in sortingGroups)
        {
            if (sg.sortingLayerID == Constants.SortingLayer.World)
            {
                sg.sortingOrder = Formula.GetSortingOrder(sg.transform.position.y);
            }
        }

        gameObject.SetActive(false);
    }

    public void PlayAnimation(string animationName, Action callback)
    {
        gameObject.SetActive(true);
        // Callbacks accumulate until the next OnAnimationEnd, so two plays before one end fire
        // both callbacks together.
        relay.AddListener(callback);
        animation.Play(animationName);
    }

    void OnAnimationEnd()
    {
        relay.Dispatch();
        // Clearing after dispatch makes each callback fire exactly once.
        relay.RemoveAll();

        gameObject.SetActive(false);
    }
}
