/*
 * Each time the object is enabled, this delays the start of its legacy Animation by a random
 * fraction of the clip length, so copies start out of step. Disabling the object stops and
 * disables the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animation))]
public class RandomizeAnimationStartTime : MonoBehaviour
{
    private new Animation animation;

    [SerializeField] private float randomizeFrom = 0f;
    [SerializeField] private float randomizeTo = 1f;

    private void Awake()
    {
        animation = GetComponent<Animation>();
    }

    private void OnEnable()
    {
        animation.enabled = true;

        StartCoroutine(StartAnimation());
    }

    private void OnDisable()
    {
        animation.Stop();
        animation.enabled = false;
    }

    private IEnumerator StartAnimation()
    {
        // For example, a 2 s clip with a random roll of 0.25 waits 0.5 s before playing.
        var randomizedWait = this.animation.clip.length * Random.Range(randomizeFrom, randomizeTo);
        yield return new WaitForSeconds(randomizedWait);
        animation.Play(PlayMode.StopAll);
    }
}
