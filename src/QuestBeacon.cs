/*
 * Trigger zone around a quest spot that reports player-controlled units entering and leaving, and
 * keeps the set currently inside. Its colliders start disabled and only detect after Activate.
 */
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;

public class QuestBeacon : MonoBehaviour
{
    public Transform trackerTransform;

    Collider2D[] _colliders;
    /// <summary>
    /// Lazily cached on first use, including colliders on inactive children.
    /// </summary>
    public Collider2D[] colliders { get { if (_colliders == null) { _colliders = GetComponentsInChildren<Collider2D>(true);} return _colliders; } }

    public Relay<GameEntity> OnBeaconEnter = new Relay<GameEntity>();
    public Relay<GameEntity> OnBeaconExit = new Relay<GameEntity>();

    public List<GameEntity> triggeringEntities = new List<GameEntity>(2);

    void Awake()
    {
        // Forces every collider onto the trigger layer as a trigger and disables it until
        // Activate.
        foreach (var c in colliders)
        {
            c.gameObject.layer = Constants.Layer.Trigger;
            c.isTrigger = true;
            c.enabled = false;
        }
    }

    public void Activate()
    {
        foreach (var c in colliders) c.enabled = true;
    }

    public void Deactivate()
    {
        foreach (var c in colliders) c.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Assumes every collider touching this layer has a UnitViewController in its parents.
        var entity = collision.GetComponentInParent<UnitViewController>().entity;

        if (!entity.isPlayerControlled)
        {
            return;
        }

        // Guards against duplicates when the same unit enters through several colliders; the enter
        // event still fires each time.
        if (!triggeringEntities.Contains(entity))
        {
            triggeringEntities.Add(entity);
        }

        OnBeaconEnter.Dispatch(entity);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        var entity = collision.GetComponentInParent<UnitViewController>().entity;

        if (!entity.isPlayerControlled)
        {
            return;
        }

        // Removes only the first occurrence; with several colliders, leaving one of them drops the
        // unit from the list.
        triggeringEntities.Remove(entity);

        OnBeaconExit.Dispatch(entity);
    }
}
