/*
 * Tracks which opposing units are inside a unit's sensor circle and mirrors that in the combat
 * context. Initialize creates a sensor entity from the targets list and a sensed-by entity from
 * the sources list. When a unit enters, it is added to targets and this unit is added to that
 * unit's sensed-by sources; exiting undoes both and clears combat mode once targets is empty.
 * Trigger listeners are attached only while the sensor is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatSensor : MonoBehaviour
{
    public GameEntity entity;
    public CombatEntity sensorEntity;
    public CombatEntity sensedByEntity;
    public GameTrigger trigger;

    public List<GameEntity> targets = new List<GameEntity>();
    public List<GameEntity> sources = new List<GameEntity>();

    public void Initialize(GameEntity e)
    {
        entity = e;
        (trigger.collider as CircleCollider2D).radius = entity.unit.data.sensorRadius;

        if (entity.isPlayerControlled)
        {
            trigger.filterType = TriggerFilterEnum.Monster;
        }

        if (entity.isMonster)
        {
            trigger.filterType = TriggerFilterEnum.Player;
        }

        sensorEntity = Contexts.sharedInstance.combat.CreateSensor(entity, ref targets);
        sensedByEntity = Contexts.sharedInstance.combat.CreateSensedBy(entity, ref sources);

        // Deactivate acts only when the component is enabled, so this leaves a fresh sensor off
        // and without listeners until Activate is called.
        Deactivate();
    }

    public void TearDown()
    {
        Deactivate();
        // Targets is emptied on every deactivation and fills only while active, so only sources
        // needs clearing here.
        sources.Clear();
        sensorEntity.Destroy();
        sensedByEntity.Destroy();
        entity = null;
    }

    public void Activate()
    {
        // The guard keeps repeated calls from attaching the listeners twice.
        if (enabled)
            return;
        
        enabled = true;

        trigger.OnTriggerEnter.AddListener(Trigger_OnTriggerEnter);
        trigger.OnTriggerExit.AddListener(Trigger_OnTriggerExit);
        trigger.Activate();
    }

    public void Deactivate()
    {
        if (!enabled)
            return;
        
        enabled = false;

        trigger.Deactivate();
        trigger.OnTriggerEnter.RemoveListener(Trigger_OnTriggerEnter);
        trigger.OnTriggerExit.RemoveListener(Trigger_OnTriggerExit);

        // A deactivated unit is treated as sensing nothing. The units that sense it keep doing so,
        // so its sensed-by list stays until TearDown.
        targets.Clear();
    }

    void Trigger_OnTriggerEnter(GameEntity e)
    {
        // The entering unit must have its own sensed-by entity, which is found by using the unit
        // as the key.
        Contexts.sharedInstance.combat.GetEntityWithSensedBy(e).sensedBy.sources.Add(entity);

        targets.Add(e);
    }

    void Trigger_OnTriggerExit(GameEntity e)
    {
        Contexts.sharedInstance.combat.GetEntityWithSensedBy(e).sensedBy.sources.Remove(entity);
        targets.Remove(e);

        // Example: with two targets, the first exit leaves one and combat mode stays; the second
        // exit leaves zero and clears it.
        if (targets.Count == 0)
        {
            entity.isInCombatMode = false;
        }
    }
}
