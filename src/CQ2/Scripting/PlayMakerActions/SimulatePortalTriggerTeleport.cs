/*
 * Carries out a portal trigger's teleport from script. For an exit portal it sets the exit portal
 * ID, clears the entry portal and pops the scene. For any other portal it marks the portal
 * obtained, saves the game, records the entry and exit IDs and pushes the destination scene. Both
 * paths use the dungeon camera transition, then stop background music with a 0.5 argument and play
 * the cave transition sound. Context references are cached once in Awake.
 */
using CatQuest.Data;
using CQ2.Scripting;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest-Technical")]
    public class SimulatePortalTriggerTeleport : FsmStateAction {
        [RequiredField]
        [ObjectType (typeof(PortalTrigger))]
        public FsmObject portalTriggerObject;
        PortalTrigger portalTrigger => portalTriggerObject.RawValue as PortalTrigger;
        GameStateContext gameStateContext;
        FrameworkContext frameworkContext;
        ConfigContext configContext;
        AudioContext audioContext;

        public override void Awake () {
            gameStateContext = Contexts.sharedInstance.gameState;
            frameworkContext = Contexts.sharedInstance.framework;
            configContext = Contexts.sharedInstance.config;
            audioContext = Contexts.sharedInstance.audio;
        }

        public override void OnEnter () {
            DoTeleport ();
            Finish ();
        }

        void DoTeleport () {
            if (portalTrigger.isExitPortal) {
                // When the trigger is set to reuse the entry portal, the exit ID comes from the
                // stored entry portal. That read has to come before RemoveEntryPortal below, which
                // clears it.
                if (portalTrigger.useEntryPortalForExit) {
                    gameStateContext.ReplaceExitPortal (gameStateContext.entryPortal.portalID);
                } else {
                    gameStateContext.ReplaceExitPortal (portalTrigger.destinationPortalID);
                }
                gameStateContext.RemoveEntryPortal ();
                frameworkContext.CreateSceneCommand (SceneCommand.Pop, null, configContext.gameConfig.value.cameraTransitions.dungeon);
            } else {
                // The portal is marked obtained and the game saved before the entry and exit
                // portals are recorded and the push is queued.
                gameStateContext.GetEntityWithPortalID (portalTrigger.portalID).isObtained = true;
                Contexts.sharedInstance.gameState.SaveGame (false);
                gameStateContext.ReplaceEntryPortal (portalTrigger.portalID);
                gameStateContext.ReplaceExitPortal (portalTrigger.destinationPortalID);
                frameworkContext.CreateSceneCommand (SceneCommand.Push, portalTrigger.destinationScene, configContext.gameConfig.value.cameraTransitions.dungeon);
            }
            // Runs after either branch, so both the pop and the push get the same audio change.
            audioContext.StopBGM (0.5f);
            audioContext.CreateSFX (configContext.gameConfig.value.sounds.caveTransition);
        }
    }
}
