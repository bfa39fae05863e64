/*
 * On each enable, restarts the Animator's current base-layer state at a random normalized time
 * between randomizeFrom and randomizeTo, so instances play out of sync.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class RandomizeAnimatorStartTime : MonoBehaviour
{
    [SerializeField] private float randomizeFrom = 0f;
    [SerializeField] private float randomizeTo = 1f;

    private void OnEnable()
    {
        Animator animator = GetComponent<Animator>();

        animator.Play(
            animator.GetCurrentAnimatorStateInfo(0).shortNameHash,
            -1,
            Random.Range(randomizeFrom, randomizeTo)
        );
    }
}
