/*
 * Pooled turret view that runs its Animator only while the instance is taken from the pool: the
 * Animator is disabled on creation and return and enabled on get. Awake must have cached the
 * Animator before any pool callback runs.
 */
using Gardaro.Core;
using UnityEngine;

public class TurretViewController : PoolableMonoBehaviour
{
    public Transform projectileLaunchPoint;

    public UnityEngine.Rendering.SortingGroup sortingGroup;

    public RendererVisibility rendererVisibility;

    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    protected internal override void OnCreateInstance()
    {
        animator.enabled = false;
    }

    protected internal override void OnGetInstance()
    {
        animator.enabled = true;
    }

    protected internal override void OnReturnInstance()
    {
        animator.enabled = false;
    }
}
