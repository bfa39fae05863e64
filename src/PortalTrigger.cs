/*
 * Turns player enter and exit events on a portal zone into a single trigger entity in the game
 * context. The entity is created while a qualifying player is inside and removed once they are
 * gone. In single player only player 0 counts, while in other modes any filtered player does.
 * Interact dispatches OnInteract to its listeners. The inspector fields hold the portal ID, its
 * destination and the spawn points that arriving players are moved to.
 */
using System.Linq;
using Entitas;
using Sirenix.OdinInspector;
using Sigtrap.Relays;
using CatQuest.Data;
using UnityEngine;

public class PortalTrigger : GameTrigger
{
    public bool isExitPortal;

    [ShowIf("isExitPortal", true)]
    public bool useEntryPortalForExit;

    [Required]
    [AssetList(Path = "CQ2/Data/World/Portals"), AssetsOnly]
    public PortalID portalID;

    [Required]
    [AssetList(Path = "CQ2/Data/World/Portals"), AssetsOnly]
    [HideIf("useEntryPortalForExit", true)]
    public PortalID destinationPortalID;

    [HideIf("isExitPortal", true)] [AssetList(Path = "CQ2/Data/Scenes"), AssetsOnly]
    public SceneData destinationScene;
    public Transform p1SpawnPoint;
    public Transform p2SpawnPoint;

    public Relay OnInteract = new Relay();

    public override void OnAwake()
    {
        // Moves the collider onto the trigger layer as soon as the component awakes.
        collider.gameObject.layer = Constants.Layer.Trigger;
    }

    private void OnEnable()
    {
        filterType = TriggerFilterEnum.Player;
        OnTriggerEnter.AddListener(PortalTrigger_OnTriggerEnter);
        OnTriggerExit.AddListener(PortalTrigger_OnTriggerExit);
    }

    private void OnDisable()
    {
        // Forgets occupants on disable, so entities that were inside are not counted by the exit
        // checks after the portal is re-enabled.
        triggeringEntities.Clear();

        OnTriggerEnter.RemoveListener(PortalTrigger_OnTriggerEnter);
        OnTriggerExit.RemoveListener(PortalTrigger_OnTriggerExit);
    }

    private void PortalTrigger_OnTriggerEnter(GameEntity obj)
    {
        if(!enabled)
            return;

        // A unit carrying CannotTriggerPortal uses up the flag on entry without creating a
        // trigger, so it is skipped for this one entry only.
        if(obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
        {
            obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
            return;
        }

        bool createTrigger = false;
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            createTrigger = obj.isPlayerControlled && obj.playerId.value == 0;
        }
        else
        {
            createTrigger = true;
        }

        // The lookup keeps at most one trigger entity per portal when several players enter.
        if(createTrigger && Contexts.sharedInstance.game.GetEntityWithTrigger(this) == null)
        {
            Contexts.sharedInstance.game.CreateTrigger(this);
        }
    }

    private void PortalTrigger_OnTriggerExit(GameEntity obj)
    {
        if(!enabled)
            return;

        // Exiting also clears the flag, so the unit's next entry is handled normally.
        if(obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
        {
            obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
        }

        bool removeTrigger = false;
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            // In single player, removal depends only on whether player 0 is still among the
            // occupants. In other modes the trigger stays until nobody is left inside.
            removeTrigger = !triggeringEntities.Contains(playerEntity);
        }
        else
        {
            removeTrigger = triggeringEntities.Count == 0;
        }

        if(removeTrigger)
        {
            if(Contexts.sharedInstance.game.GetEntityWithTrigger(this) != null)
            {
                Contexts.sharedInstance.game.RemoveTrigger(this);
            }
        }
    }

    public void Interact()
    {
        OnInteract.Dispatch();
    }
}
