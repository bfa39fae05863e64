/*
 * Re-dispatches an animator event through a public relay.
 */
using Sigtrap.Relays;
using UnityEngine;

public class TitleSceneCanvasAnimator : MonoBehaviour
{
    public Relay OnMenuBecameVisible = new Relay();

    private void AnimationEvent_OnMenuBecameVisible()
    {
        OnMenuBecameVisible.Dispatch();
    }
}
