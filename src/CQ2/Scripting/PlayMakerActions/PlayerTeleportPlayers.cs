/*
 * Moves both players to the positions and facings stored on a TeleportPoint, then finishes. It can
 * also mark both players so they cannot trigger portals.
 */
using HutongGames.PlayMaker;
using Entitas;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
    public class PlayerTeleportPlayers : FsmStateAction
	{
        [RequiredField]
        [ObjectType(typeof(TeleportPoint))]
        public FsmObject teleportPoint;
        public FsmBool setCannotTriggerPortalFlag;

        TeleportPoint point { get { return teleportPoint.RawValue as TeleportPoint; } }

        public override void OnEnter()
        {
            var p1Entity = ScriptingUtils.GetPlayerEntity(0);
            var p2Entity = ScriptingUtils.GetPlayerEntity(1);

            ScriptingUtils.TeleporterTeleport(p1Entity, point.p1.position, point.p1facing);
            ScriptingUtils.TeleporterTeleport(p2Entity, point.p2.position, point.p2facing);

            if (setCannotTriggerPortalFlag.Value)
            {
                // The flag is ORed into unitFlags, so any flags the players already have are kept.
                // Nothing in this action clears the flag again.
                p1Entity.unitFlags.value |= UnitFlags.CannotTriggerPortal;
                p2Entity.unitFlags.value |= UnitFlags.CannotTriggerPortal;
            }

            Finish();
        }

	}
}
