/*
 * Pooled view that runs one spell cast. Initialize binds it to a combat spell entity and its
 * caster, takes a VFX instance from the object pool, subscribes to the VFX animation events and
 * positions it. Execute keeps the view on the caster until the spell is cast, and longer if the
 * spell follows after casting. The animation events drive the gameplay: the cast-hit event creates
 * spell cast entities and other events switch area triggers and caster tint. Destroy is called
 * when the VFX animation state exits, or when the caster dies, despawns or is hit with
 * cancel-on-hit, or when a newer cast of the same spell replaces this one. OnReturnInstance runs
 * TearDown, which undoes every subscription and destroys the spell entity and the VFX.
 */
using UnityEngine;
using CatQuest;
using Gardaro.Core;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[Combat]
public class SpellViewController : PoolableMonoBehaviour, IKilledListener, IDespawnedListener, IHealthListener, ILastSpellUsedListener
{
    /// <summary>
    /// Hashed once and shared, so each Initialize avoids a string lookup.
    /// </summary>
    private static int InactiveState = Animator.StringToHash("Inactive");

    private CombatEntity spellEntity;
    private GameEntity source;

    private VFX vFX;
    private List<SpellAreaTrigger> spellAreaTriggerList;
    private Collider2D spellCollider;
    private SpellAreaEffector spellAreaEffector;

    /// <summary>
    /// Set by the cast animation event or by a random spawn, and cleared when the pool hands the
    /// view out again; once set, Execute stops following the caster unless toFollowAfterCasted.
    /// </summary>
    private bool casted;
    private bool toFollowAfterCasted;
    private bool toCancelUponHit;
    /// <summary>
    /// Latched by Execute when the caster is hit; the health listener then cancels the spell if
    /// toCancelUponHit.
    /// </summary>
    private bool isHit;
    /// <summary>
    /// Lets TearDown remove a caster tint whose removal event never fired.
    /// </summary>
    private bool casterTintApplied;

    public void Initialize(CombatEntity e)
    {
        spellEntity = e;
        source = e.source.value;

        // These subscriptions route the caster's death, despawn and health changes to this view;
        // TearDown removes them.
        source.AddKilledListener(this);
        source.AddDespawnedListener(this);
        source.AddHealthListener(this);

        casterTintApplied = false;
        // Recording this spell as the caster's last one notifies LastSpellUsed listeners, so other
        // views of the same spell data end. This view subscribes only afterwards, and
        // OnLastSpellUsed also ignores its own entity.
        if (spellEntity.spellData.data.toCancelPreviousCast)
        {
            // Add is used only when the component is absent because Entitas rejects adding a
            // component the entity already has.
            if (!source.hasLastSpellUsed)
            {
                source.AddLastSpellUsed(spellEntity);
            }
            else
            {
                source.ReplaceLastSpellUsed(spellEntity);
            }

            source.AddLastSpellUsedListener(this);
        }

        isHit = false;

        vFX = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<VFX>(spellEntity.spellData.data.vfx.prefab);
        vFX.animationEventHandler.OnSpellCast.AddListener(OnSpellCast);
        vFX.animationEventHandler.OnSpellCastHit.AddListener(OnSpellCastHit);
        vFX.animationEventHandler.OnSpellStopFollowing.AddListener(OnSpellStopFollowing);
        vFX.animationEventHandler.OnSpellDeactivateTriggers.AddListener(OnSpellDeactivateTriggers);
        vFX.animationEventHandler.OnSpellCasterTintAdded.AddListener(OnSpellCasterTintAdded);
        vFX.animationEventHandler.OnSpellCasterTintRemoved.AddListener(OnSpellCasterTintRemoved);

        // Restarting the Inactive state from time 0 resets a reused animator before the Play
        // trigger starts the spell animation.
        vFX.animator.Play(InactiveState, -1, 0f);
        vFX.animator.SetTrigger("Play");

        SetAnimationEventsActive(true);

        // A spell entity with its own position is placed there once; Execute then leaves it in
        // place.
        if (e.hasPosition)
        {
            transform.position = e.position.value;
            vFX.transform.position = transform.position;
        }

        spellAreaTriggerList = vFX.spellAreaTriggerList;
        // Null entries in the trigger list are skipped here and everywhere the list is used.
        foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
        {
            if (spellAreaTrigger != null)
            {
                spellAreaTrigger.Initialize(spellEntity);
            }
        }

        spellCollider = vFX.spellCollider;
        if (spellCollider != null)
        {
            spellAreaEffector = spellCollider.GetComponent<SpellAreaEffector>();
            if (spellAreaEffector != null)
            {
                spellAreaEffector.Init(spellEntity);
            }
        }

        // End-of-life wiring happens in two steps: the first state enter swaps this listener for a
        // StateExit listener that calls Destroy.
        vFX.stateBehaviour.StateEnter.AddListener(AddVFXEndListener);

        // A random spawn counts as already cast, so Execute will not pull it back to the caster
        // unless it follows after casting. With randomSpawnRange 2, the spell lands within a
        // radius of 2 around the caster.
        if (spellEntity.spellData.data.isSpawnPositionRandom)
        {
            casted = true;
            Vector2 offset = Random.insideUnitCircle * spellEntity.spellData.data.randomSpawnRange;
            transform.position = source.position.value + new Vector3(offset.x, offset.y);
            vFX.transform.position = transform.position;
        }

        toFollowAfterCasted = spellEntity.spellData.data.toFollowAfterCasted;
        toCancelUponHit = spellEntity.spellData.data.toCancelUponHit;
    }

    /// <summary>
    /// Runs the hit latch first, so a hit is recorded even when the spell no longer follows.
    /// </summary>
    public void Execute()
    {
        if (source.isHit)
        {
            isHit = true;
        }

        if (casted && !toFollowAfterCasted)
        {
            return;
        }

        // Spells with an explicit position never follow the caster.
        if (spellEntity.hasPosition)
        {
            return;
        }

        transform.position = source.position.value;
        vFX.transform.position = transform.position;
    }

    /// <summary>
    /// Removes every listener Initialize or AddVFXEndListener could have added, including the
    /// StateExit Destroy listener in case the VFX never entered a state.
    /// </summary>
    public void TearDown()
    {
        foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
        {
            if (spellAreaTrigger != null)
            {
                spellAreaTrigger.TearDown();
            }
        }

        vFX.animationEventHandler.OnSpellCast.RemoveListener(OnSpellCast);
        vFX.animationEventHandler.OnSpellCastHit.RemoveListener(OnSpellCastHit);
        vFX.animationEventHandler.OnSpellStopFollowing.RemoveListener(OnSpellStopFollowing);
        vFX.animationEventHandler.OnSpellDeactivateTriggers.RemoveListener(OnSpellDeactivateTriggers);
        vFX.animationEventHandler.OnSpellCasterTintAdded.RemoveListener(OnSpellCasterTintAdded);
        vFX.animationEventHandler.OnSpellCasterTintRemoved.RemoveListener(OnSpellCasterTintRemoved);

        vFX.stateBehaviour.StateEnter.RemoveListener(AddVFXEndListener);
        vFX.stateBehaviour.StateExit.RemoveListener(Destroy);

        // Each listener removal is guarded by the matching has-check, so TearDown can run even
        // when a listener is already gone.
        if (source.hasKilledListener)
        {
            source.RemoveKilledListener(this);
        }

        if (source.hasDespawnedListener)
        {
            source.RemoveDespawnedListener(this);
        }

        if (source.hasHealthListener)
        {
            source.RemoveHealthListener(this);
        }

        if (source.hasLastSpellUsedListener)
        {
            source.RemoveLastSpellUsedListener(this);
            // If removing this listener left the caster with no LastSpellUsed listener component,
            // the LastSpellUsed record is cleared too.
            if (!source.hasLastSpellUsedListener)
            {
                source.RemoveLastSpellUsed();
            }
        }

        // The tint was applied but its removal event never fired, so it is removed here.
        if (casterTintApplied)
        {
            OnSpellCasterTintRemoved();
        }

        // The entities are destroyed only after every listener is detached, so no callback reaches
        // a destroyed entity.
        spellEntity.Destroy();
        vFX.Destroy();
    }

    /// <summary>
    /// Turning fireEvents off stops the animator from sending animation events to the handler.
    /// </summary>
    public void SetAnimationEventsActive(bool active)
    {
        vFX.animator.fireEvents = active;
    }

    private void OnSpellCast()
    {
        casted = true;

        // Only casters that are not player controlled flash the configured cast color for 0.15s.
        if (!source.isPlayerControlled)
        {
            source.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.monsterSkillCastFlashColor.color, 0.15f);
        }
    }

    private void OnSpellCastHit()
    {
        // With area triggers and overtime effects, the triggers are only activated. Without
        // overtime effects, each trigger is activated and also creates a cast entity from its own
        // collider and position. Without any triggers, one cast entity is created from the main
        // collider at the view's position.
        if (spellAreaTriggerList.Count > 0)
        {
            if (spellEntity.spellData.data.overtimeEffects.Count > 0)
            {
                foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
                {
                    if (spellAreaTrigger != null)
                    {
                        spellAreaTrigger.Activate();
                    }
                }
            }
            else
            {
                foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
                {
                    if (spellAreaTrigger != null)
                    {
                        spellAreaTrigger.Activate();
                        Contexts.sharedInstance.combat.CreateSpellCastEntity(source, spellAreaTrigger.collider, spellEntity.spellData.data, spellEntity.spellLevel.value, spellEntity.spellCasterStats, spellAreaTrigger.transform.position);
                    }
                }
            }
        }
        else
        {
            Contexts.sharedInstance.combat.CreateSpellCastEntity(source, spellCollider, spellEntity.spellData.data, spellEntity.spellLevel.value, spellEntity.spellCasterStats, transform.position);
        }
    }

    private void OnSpellStopFollowing()
    {
        // After this, Execute stops moving the spell once it has been cast.
        toFollowAfterCasted = false;
    }

    private void OnSpellDeactivateTriggers()
    {
        foreach (SpellAreaTrigger spellAreaTrigger in spellAreaTriggerList)
        {
            if (spellAreaTrigger != null)
            {
                spellAreaTrigger.Deactivate();
            }
        }
    }

    private void OnSpellCasterTintAdded()
    {
        // Without a caster model no tint is applied and the flag stays false.
        if (!source.hasUnitViewController || source.unitViewController.value.model == null)
        {
            return;
        }

        casterTintApplied = true;
        source.unitViewController.value.model.tinter.ApplyTint(spellEntity.spellData.data.casterTintColor, 0f, DG.Tweening.Ease.Linear);
    }

    private void OnSpellCasterTintRemoved()
    {
        // The flag is cleared before the model check, so TearDown does not try again when the
        // model is missing.
        casterTintApplied = false;

        if (!source.hasUnitViewController || source.unitViewController.value.model == null)
        {
            return;
        }

        source.unitViewController.value.model.tinter.RemoveTint(spellEntity.spellData.data.casterTintColor, 0.5f, DG.Tweening.Ease.Linear);
    }

    protected internal override void OnCreateInstance()
    {
    }

    protected internal override void OnGetInstance()
    {
        // Reset each time the pool hands out this view; isHit is reset separately in Initialize.
        casted = false;
    }

    protected internal override void OnReturnInstance()
    {
        // The references are cleared after TearDown so the pooled object does not keep old
        // entities alive.
        TearDown();

        spellEntity = null;
        source = null;
        spellCollider = null;
        vFX = null;
    }

    void IKilledListener.OnKilled(GameEntity entity)
    {
        // Spells marked active after death keep running when their caster dies.
        if (spellEntity.spellData.data.isActiveAfterDeath)
        {
            return;
        }

        Destroy();
    }

    void IDespawnedListener.OnDespawned(GameEntity entity)
    {
        if (spellEntity.spellData.data.isActiveAfterDeath)
        {
            return;
        }

        Destroy();
    }

    private void AddVFXEndListener()
    {
        // Removes itself, so the StateExit listener is added on the first state enter only.
        vFX.stateBehaviour.StateEnter.RemoveListener(AddVFXEndListener);
        vFX.stateBehaviour.StateExit.AddListener(Destroy);
    }

    void IHealthListener.OnHealth(GameEntity entity, int value)
    {
        // Fires on any health change, but cancels only once Execute has seen the caster hit and
        // the spell cancels on hit.
        if (isHit && toCancelUponHit)
        {
            Destroy();
            return;
        }
    }

    void ILastSpellUsedListener.OnLastSpellUsed(GameEntity entity, CombatEntity spellEntity)
    {
        // The parameter hides the field of the same name: the view ignores its own cast and casts
        // of other spell data, and a newer cast of the same spell ends this one.
        if (spellEntity == this.spellEntity || this.spellEntity.spellData.data != spellEntity.spellData.data)
        {
            return;
        }

        Destroy();
    }
}
