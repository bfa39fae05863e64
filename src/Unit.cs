/*
 * Pooled view object for a game entity that holds its renderers, animator and launch points and
 * links back to the GameEntity. Initialize binds the entity and picks an animator controller from
 * the config by monster type, using a configured shooter variant for ranged units, and then
 * applies a per-unit override last. The pool hooks cache the prefab's controller on creation and
 * restore it on get and return, so a controller swapped in by Initialize does not carry over to
 * the next use. Fade coroutines animate alpha on the body and shadow renderers and can hand the
 * unit back through Destroy when they finish.
 */
using System;
using System.Collections;
using CatQuest;
using CatQuest.Data;
using Entitas.Unity;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;

public class Unit : PoolableMonoBehaviour, ITintable
{
    public GameObject container;
    public Transform containerTransform;
    public Animator animator;
    public UnitSkin skin;
    public SpriteRenderer[] bodyRenderers;
    public SpriteRenderer shadowRenderer;
    public SortingGroup rootSortingGroup;
    public SpriteRendererTinter tinter;
    public Transform frontLaunchPoint;
    public Transform backLaunchPoint;

    [SerializeField] public UnitAnimationEventHandler animationEventHandler;
    
    /// <summary>
    /// Set by Initialize and cleared when the instance returns to the pool.
    /// </summary>
    public GameEntity entity;
    
    /// <summary>
    /// Controller the prefab came with, captured once in OnCreateInstance.
    /// </summary>
    private RuntimeAnimatorController cachedAnimatorController;

    public void Initialize(GameEntity entity)
    {
        this.entity = entity;
        
        // change runtimeAnimatorController to corresponding monster type's
        if (entity.isMonster)
        {
            var defaultAnims = Contexts.sharedInstance.config.gameConfig.value.monsterAnimatorControllers;
            // The monster type comes from the prefab name; a type with no case here keeps whatever
            // controller the animator already has.
            switch (ScriptingUtils.GetMonsterTypeFromName(entity.unit.data.prefab.name))
            {
                case MonsterType.Basic:
                    animator.runtimeAnimatorController = defaultAnims.basic;
                    if(entity.unit.data.isRanged && defaultAnims.basicShooter != null)
                    {
                        animator.runtimeAnimatorController = defaultAnims.basicShooter;
                    }
                    break;
                case MonsterType.Flying:
                    animator.runtimeAnimatorController = defaultAnims.flying;
                    if(entity.unit.data.isRanged && defaultAnims.flyingShooter != null)
                    {
                        animator.runtimeAnimatorController = defaultAnims.flyingShooter;
                    }
                    break;
                case MonsterType.Flying2:
                    animator.runtimeAnimatorController = defaultAnims.flying2;
                    if (entity.unit.data.isRanged && defaultAnims.flying2Shooter != null)
                    {
                        animator.runtimeAnimatorController = defaultAnims.flying2Shooter;
                    }
                    break;
                // The Shooter type uses its own controller and does not check for a ranged
                // variant.
                case MonsterType.Shooter:
                    animator.runtimeAnimatorController = defaultAnims.shooter;
                    break;
                case MonsterType.Water:
                    animator.runtimeAnimatorController = defaultAnims.water;
                    if(entity.unit.data.isRanged && defaultAnims.waterShooter != null)
                    {
                        animator.runtimeAnimatorController = defaultAnims.waterShooter;
                    }
                    break;
                case MonsterType.Dragon:
                    animator.runtimeAnimatorController = defaultAnims.dragon;
                    if (entity.unit.data.isRanged && defaultAnims.dragonShooter != null)
                    {
                        animator.runtimeAnimatorController = defaultAnims.dragonShooter;
                    }
                    break;
                case MonsterType.Humanoid:
                    animator.runtimeAnimatorController = defaultAnims.humanoid;
                    if (entity.unit.data.isRanged && defaultAnims.humanoidShooter != null)
                    {
                        animator.runtimeAnimatorController = defaultAnims.humanoidShooter;
                    }
                    break;
            }
        }
        
        // Checked after the type switch, so this override wins for monsters and non-monsters
        // alike.
        if (entity.unit.data.overrideAnimator)
        {
            animator.runtimeAnimatorController = entity.unit.data.animatorOverrideController;
        }
    }

    public void SetScale(float size)
    {
        containerTransform.localScale = new Vector3(size, size, size);
    }

    public void SetSkin(CatQuest.Data.UnitSkinData data)
    {
        skin.ChangeSkin(data);
    }
    
    protected internal override void OnCreateInstance()
    {
        // The animator stays disabled until OnGetInstance enables it when the pool hands the unit
        // out.
        cachedAnimatorController = animator.runtimeAnimatorController;
        animator.enabled = false;
    }

    protected internal override void OnGetInstance()
    {
        animator.runtimeAnimatorController = cachedAnimatorController;
        animator.enabled = true;
        animator.speed = 1f;
        // Clears any tint left from the previous use.
        tinter.Reset();
    }

    protected internal override void OnReturnInstance()
    {
        animator.runtimeAnimatorController = cachedAnimatorController;
        animator.enabled = false;
        // Unlinks the entity so the pooled unit holds no reference to it.
        entity = null;
    }
    
    public void FadeIn(float duration)
    {
        // Stopping every coroutine on this unit cancels a fade in progress, so the new fade starts
        // from its own start value.
        StopAllCoroutines();
        StartCoroutine(_Fade(0, 1, duration, false));
    }

    public void FadeOut(float duration, bool destroy)
    {
        StopAllCoroutines();
        StartCoroutine(_Fade(1, 0, duration, destroy));
    }
    
    IEnumerator _Fade(float fromValue, float toValue, float duration, bool destroy)
    {
        // Each frame writes black with the lerped alpha, which replaces the renderers' whole color
        // and not just their alpha.
        Color color = Color.black;
        float elapsed = 0;
        // A duration of zero or less starts t at 1, so one write at the end value happens and the
        // loop exits without dividing by the duration.
        float t = duration > 0 ? 0 : 1;
        while (true)
        {
            color.a = Mathf.Lerp(fromValue, toValue, t);
            for (var i = 0; i < bodyRenderers.Length; i++)
            {
                bodyRenderers[i].color = color;
            }
            if (shadowRenderer != null)
                shadowRenderer.color = color;
            
            // The check runs after the write, so the end value is always applied before exit.
            // Example: with a duration of 1 and frames of 0.25 s, the alpha values written are 0,
            // 0.25, 0.5, 0.75 and 1.
            if (t >= 1.0f)
                break;
            elapsed += Time.deltaTime;
            t = Mathf.Clamp01(elapsed / duration);
            yield return null;
        }
        // Destroy is inherited and runs only after the fade has written its end value.
        if (destroy)
        {
            Destroy();
        }
    }

    public void SetSortingOrder(int order)
    {
        // Does nothing when the unit has no sorting group.
        if (rootSortingGroup != null)
        {
            rootSortingGroup.sortingOrder = order;
        }
    }

    public void SetAnimatorState(int stateNameHash)
    {
        animator.Play(stateNameHash);
    }
    
    public void SetAnimatorTrigger(int paramHash)
    {
        animator.SetTrigger(paramHash);
    }

    public void SetAnimatorBool(int paramHash, bool value)
    {
        animator.SetBool(paramHash, value);
    }

    /// <summary>
    /// Tinting covers only the body renderers, not the shadow.
    /// </summary>
    public SpriteRenderer[] GetTintableRenderers()
    {
        return bodyRenderers;
    }
}
