/*
 * Puts its owner into combat mode as soon as a unit of the opposing side enters a circle sized by
 * the aggro radius. Initialize must run before any enter callback, because the callback writes to
 * the stored owner; TearDown unhooks it. Activate and Deactivate only toggle the component and the
 * trigger.
 */
using UnityEngine;

public class AggroSensor : MonoBehaviour
{
    [SerializeField]
    GameTrigger trigger;

    GameEntity owner;

    bool initialized;

    public void Initialize(GameEntity entity)
    {
        owner = entity;
        (trigger.collider as CircleCollider2D).radius = entity.unit.data.aggroRadius;

        if (entity.isPlayerControlled) 
        {
            trigger.filterType = TriggerFilterEnum.Monster;
        }

        // The monster check runs second, so an entity flagged both ways ends up filtering for
        // players.
        if (entity.isMonster)
        {
            trigger.filterType = TriggerFilterEnum.Player;
        }

        trigger.OnTriggerEnter.AddListener(Trigger_OnTriggerEnter);
        trigger.Activate();
    }

    public void TearDown() 
    {
        trigger.Deactivate();
        trigger.OnTriggerEnter.RemoveListener(Trigger_OnTriggerEnter);
        owner = null;
    }

    public void Activate()
    {
        enabled = true;
        trigger.Activate();
    }

    public void Deactivate()
    {
        enabled = false;
        trigger.Deactivate();
    }

    void Trigger_OnTriggerEnter(GameEntity triggeringEntity)
    {
        owner.isInCombatMode = true;
    }
}
