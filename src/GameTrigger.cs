/*
 * Base trigger volume that tracks which game entities are inside a 2D collider and announces their
 * entry and exit through relays. Each enter or exit callback resolves the UnitViewController's
 * entity, runs the overridable Filter, updates the triggeringEntities set and dispatches
 * OnTriggerEnter or OnTriggerExit; solid collisions go through the same handlers. Portal, chest,
 * interactable and tint subclasses with a requiredKey also subscribe to that key's obtained
 * events, and swap the locked and unlocked quest objects whenever the key state changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Sigtrap.Relays;
using CatQuest.Data;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
[RequireComponent(typeof(Collider2D))]
public class GameTrigger : MonoBehaviour, IObtainedListener, IObtainedRemovedListener
{
    [BoxGroup("GameTrigger Properties")]
    public TriggerFilterEnum filterType;
    
    [BoxGroup("GameTrigger Properties")]
    [ReadOnly]
    public new Collider2D collider;

    [BoxGroup("GameTrigger Properties"), InlineButton("CreateKeyID", "Create")]
    public KeyID requiredKey;

    [BoxGroup("GameTrigger Properties")]
    public QuestObject unlockedQuestObject;
    [BoxGroup("GameTrigger Properties"), ShowIf("TriggerRequiresKey")]
    public QuestObject lockedQuestObject;

    public Relay<GameEntity> OnTriggerEnter = new Relay<GameEntity>();
    public Relay<GameEntity> OnTriggerExit = new Relay<GameEntity>();
    public System.Collections.Generic.HashSet<GameEntity> triggeringEntities = new System.Collections.Generic.HashSet<GameEntity>();
    private bool areKeyListenersAdded = false;

    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor, filling the read-only collider field;
    /// subclasses hook in through OnAwake because Awake is private.
    /// </summary>
    private void Awake()
    {
        collider = GetComponent<Collider2D>();
        collider.isTrigger = true;
        areKeyListenersAdded = false;

        OnAwake();
    }

    private void Start()
    {
        if (requiredKey != null)
        {
            PortalTrigger isPortalTrigger = this as PortalTrigger;
            ChestTrigger isChestTrigger = this as ChestTrigger;
            Interactable isInteractable = this as Interactable;
            TintTrigger isTintTrigger = this as TintTrigger;

            // Only these four subclasses listen to key changes; any other trigger with a
            // requiredKey evaluates its lock state once, here in Start. GetEntityWithKeyID must
            // return an entity for the key.
            if (isPortalTrigger != null || isChestTrigger != null || isInteractable != null || isTintTrigger != null)
            {
                GameStateEntity entity = Contexts.sharedInstance.gameState.GetEntityWithKeyID(requiredKey);
                entity.AddObtainedListener(this);
                entity.AddObtainedRemovedListener(this);

                areKeyListenersAdded = true;
            }
        }

        CheckIfTriggerIsUnlocked();
    }

    private void OnDestroy()
    {
        // The flag pairs this removal with the registration done in Start, so triggers that never
        // subscribed skip it.
        if (areKeyListenersAdded)
        {
            GameStateEntity entity = Contexts.sharedInstance.gameState.GetEntityWithKeyID(requiredKey);
            entity.RemoveObtainedListener(this);
            entity.RemoveObtainedRemovedListener(this);

            areKeyListenersAdded = false;
        }
    }

    public virtual void OnAwake() { }

    public virtual bool Filter(GameEntity e)
    {
        // A null entity is rejected; None and any unlisted filter value accept every entity.
        if(e == null)
            return false;

        switch(filterType)
        {
            case TriggerFilterEnum.Player: return e.isPlayerControlled;
            case TriggerFilterEnum.NPC: return e.isNPC;
            case TriggerFilterEnum.Monster: return e.isMonster;
            case TriggerFilterEnum.Unit: return e.isPlayerControlled || e.isNPC || e.isMonster;
            case TriggerFilterEnum.None: default: return true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        UnitViewController unitViewController = collision.GetComponentInParent<UnitViewController>();
        GameEntity triggeringEntity = unitViewController.entity;

        if(!Filter(triggeringEntity))
            return;

        // The HashSet ignores repeat entries, but OnTriggerEnter is dispatched on every accepted
        // enter, so a unit with two colliders fires it twice.
        triggeringEntities.Add(triggeringEntity);
        OnTriggerEnter.Dispatch(triggeringEntity);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        UnitViewController unitViewController = collision.GetComponentInParent<UnitViewController>();
        GameEntity triggeringEntity = unitViewController.entity;

        if(!Filter(triggeringEntity))
            return;

        triggeringEntities.Remove(triggeringEntity);
        OnTriggerExit.Dispatch(triggeringEntity);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        OnTriggerEnter2D(collision.collider);
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        OnTriggerExit2D(collision.collider);
    }

    public void Activate()
    {
        collider.enabled = true;
    }

    public void Deactivate()
    {
        collider.enabled = false;
        // Tracked entities are cleared without dispatching OnTriggerExit for them.
        Reset();
    }

    public void Reset()
    {
        triggeringEntities.Clear();
    }

    private void CheckIfTriggerIsUnlocked()
    {
        // The lock state comes from ScriptingUtils.IsTriggerUnlocked; a null quest object is
        // skipped in either branch.
        bool isUnlocked = ScriptingUtils.IsTriggerUnlocked(this);
        if(isUnlocked)
        {
            if (lockedQuestObject != null) { lockedQuestObject.Hide(); }
            if (unlockedQuestObject != null) { unlockedQuestObject.Show(); }
        }
        else
        {
            if (lockedQuestObject != null) { lockedQuestObject.Show(); }
            if (unlockedQuestObject != null) { unlockedQuestObject.Hide(); }
        }
    }

    // ** IObtainedListener **
    public virtual void OnObtained(GameStateEntity entity)
    {
        CheckIfTriggerIsUnlocked();
    }

    public virtual void OnObtainedRemoved(GameStateEntity entity)
    {
        CheckIfTriggerIsUnlocked();
    }
}
