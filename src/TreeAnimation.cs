/*
 * Plays a tree's idle animation only while its renderer is visible. Visibility changes toggle this
 * component on and off, and each enable restarts the clip after a random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class TreeAnimation : MonoBehaviour
{
    [SerializeField] Animation animation;
    [SerializeField] RendererVisibility rendererVisibility;


    void Awake()
    {
        // BasedOnRenderers lets Unity skip animating while the renderers are off screen.
        animation.cullingType = AnimationCullingType.BasedOnRenderers;
        rendererVisibility.OnVisibilityChanged.AddListener(rendererVisibility_OnVisibilityChanged);
    }

    void rendererVisibility_OnVisibilityChanged(bool visible)
    {
        enabled = visible;
    }

    void OnEnable()
    {
        animation.enabled = true;
        StartCoroutine(StartAnimation());
    }

    void OnDisable()
    {
        animation.Stop();
        animation.enabled = false;
    }

    IEnumerator StartAnimation()
    {
        // A random wait between 0 and 0.5 s makes trees enabled at the same moment start their
        // clips at different times.
        float randomizedWait = Random.Range(0, 0.5f);
        yield return new WaitForSeconds(randomizedWait);
        animation.Play(PlayMode.StopAll);
    }
}
