/*
 * Animates a row of text dots. Every half second the next dot is shown, and once all are visible
 * the next tick hides them and starts over. StartAnimation and StopAnimation both hide every dot
 * first. StopAnimation also stops all coroutines on this component.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Animations;

public class SyncPanel : MonoBehaviour
{
    [SerializeField] List<TextMeshProUGUI> dots;
    WaitForSeconds wait = new WaitForSeconds(0.5F);

    public void StartAnimation()
    {
        Reset();
        StartCoroutine(DoAnimation());
    }

    public void StopAnimation()
    {
        StopAllCoroutines();
        Reset();
    }

    IEnumerator DoAnimation()
    {
        int index = 0;
        while (true)
        {
            yield return wait;

            // With three dots, ticks one to three show dots 0 to 2 and tick four hides them all.
            // With an empty list, every tick just resets.
            if (index == dots.Count)
            {
                index = 0;
                Reset();
                continue;
            }
            dots[index].enabled = true;
            index++;
        }
    }

    void Reset()
    {
        foreach (var dot in dots)
        {
            dot.enabled = false;
        }
    }
}
