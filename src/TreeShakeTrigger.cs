/*
 * Squashes and stretches a target transform briefly and plays a rustle sound whenever any collider
 * enters its edge trigger.
 */
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(EdgeCollider2D))]
public class TreeShakeTrigger : MonoBehaviour
{
    [SerializeField] SoundData rustleSFX;
    [SerializeField] Transform target;
    EdgeCollider2D edgeCollider;
    Vector3 cachedScale;

    void Awake()
    {
        edgeCollider = GetComponent<EdgeCollider2D>();
        edgeCollider.isTrigger = true;
        cachedScale = target.localScale;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        target.DOKill();

        // Both scales derive from the cached rest scale. For example, (1,1,1) goes to
        // (1.05,0.95,1), then to (0.95,1.05,1), then back, taking 0.1 s per step.
        var squeezeScale = new Vector3(cachedScale.x * 1.05f, cachedScale.y * 0.95f, cachedScale.z);
        var unsqueezeScale = new Vector3(cachedScale.x * 0.95f, cachedScale.y * 1.05f, cachedScale.z);

        var seq = DOTween.Sequence();
        seq.Append(target.DOScale(squeezeScale, 0.1f));
        seq.Append(target.DOScale(unsqueezeScale, 0.1f));
        seq.Append(target.DOScale(cachedScale, 0.1f));
        // If the sequence is killed partway through, the scale snaps back to the rest scale.
        seq.OnKill(() => target.localScale = cachedScale);

        Contexts.sharedInstance.audio.CreateSFX(rustleSFX);
    }
}
