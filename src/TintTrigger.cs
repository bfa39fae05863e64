/*
 * Tints player units' models while they are inside a trigger that copies its key requirement and
 * filter from a parent trigger. Entering applies the tint and leaving removes it. The obtained
 * callbacks reapply or remove the tint for player-controlled entities that are already inside.
 */
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;

public class TintTrigger : GameTrigger
{
    public Color tintColor;
    public float applyDuration;
    public float removeDuration;
    public GameTrigger parentTrigger;
    bool parentIsPortalOrInteractable;

    public override void OnAwake()
    {
        // parentTrigger must be assigned before OnAwake runs, because its requiredKey and
        // filterType are read here.
        collider.gameObject.layer = Constants.Layer.Trigger;
        requiredKey = parentTrigger.requiredKey;
        filterType = parentTrigger.filterType;
        OnTriggerEnter.AddListener(TintTrigger_OnTriggerEnter);
        OnTriggerExit.AddListener(TintTrigger_OnTriggerExit);

        // When the parent is a portal or an interactable, units flagged CannotTriggerPortal get no
        // tint.
        parentIsPortalOrInteractable = parentTrigger as PortalTrigger != null ||
                                       parentTrigger as Interactable != null;
    }

    private void OnDestroy()
    {
        OnTriggerEnter.RemoveAll(true, true);
        OnTriggerExit.RemoveAll(true, true);
    }

    void TintTrigger_OnTriggerEnter(GameEntity obj)
    {
        if (parentIsPortalOrInteractable && Utils.HasUnitFlag(obj.unitFlags.value, UnitFlags.CannotTriggerPortal))
            return;

        // if the key is set but the player doesn't have the key, skip tinting
        if (requiredKey != null && !Contexts.sharedInstance.gameState.PlayerHasKey(requiredKey))
            return;

        obj.unitViewController.value.model.tinter.ApplyTint(tintColor, applyDuration, Ease.Linear);
    }

    /// <summary>
    /// Exit removes the tint without the key or flag checks, so removal also runs for entities that
    /// were never tinted.
    /// </summary>
    void TintTrigger_OnTriggerExit(GameEntity obj)
    {
        obj.unitViewController.value.model.tinter.RemoveTint(tintColor, removeDuration, Ease.Linear);
    }

    public override void OnObtained(GameStateEntity entity)
    {
        foreach (var e in triggeringEntities)
        {
            if (e.isPlayerControlled)
            {
                // Uses the same portal-flag rule as on enter, but the key check is not repeated
                // here.
                if (!parentIsPortalOrInteractable || !Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotTriggerPortal))
                    e.unitViewController.value.model.tinter.ApplyTint(tintColor, applyDuration, Ease.Linear);
            }
        }
    }

    public override void OnObtainedRemoved(GameStateEntity entity)
    {
        foreach (var e in triggeringEntities)
        {
            if (e.isPlayerControlled)
            {
                e.unitViewController.value.model.tinter.RemoveTint(tintColor, removeDuration, Ease.Linear);
            }
        }
    }
}
