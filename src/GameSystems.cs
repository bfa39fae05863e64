/*
 * Owns the fixed-update and per-frame system features and gates their ticks with enabled.
 * Initialize activates reactive systems, creates the two local player entities, then initializes
 * both features. The FixedUpdate and Update ticks run execute then cleanup. TearDown undoes this
 * by resetting the object pool, tearing down and deactivating both features, and resetting the
 * gameplay contexts.
 */
using UnityEngine;
using Entitas;

public class GameSystems {
    UpdateSystems updateSystems;
    FixedUpdateSystems fixedUpdateSystems;
    public bool enabled = false;

    public GameSystems(Contexts contexts) {
        fixedUpdateSystems = new FixedUpdateSystems(contexts);
        updateSystems = new UpdateSystems(contexts);
    }

    public void Initialize() {
        fixedUpdateSystems.ActivateReactiveSystems();
        updateSystems.ActivateReactiveSystems();

        // Reactive systems are already active, so their collectors see these new player entities,
        // and the players exist before the initialize systems run. Player 0 is the one the audio
        // system's attenuation looks up.
        var localPlayer = Contexts.sharedInstance.game.CreateEntity();
        localPlayer.AddPlayerId(0);
        localPlayer.AddCompanionAIState(null, 0, 0f, 0, 0f);
        var localPlayer2 = Contexts.sharedInstance.game.CreateEntity();
        localPlayer2.AddPlayerId(1);
        localPlayer2.AddCompanionAIState(null, 0, 0f, 0, 0f);
        localPlayer.isPlayerControlled = localPlayer2.isPlayerControlled = true;

        fixedUpdateSystems.Initialize();
        updateSystems.Initialize();

        enabled = true;
    }

    public void FixedUpdate() {
        // enabled is false until Initialize has finished and again after TearDown, so ticks
        // outside that window do nothing.
        if (!enabled) return;
        fixedUpdateSystems.Execute();
        fixedUpdateSystems.Cleanup();
    }

    public void Update() {
        if (!enabled) return;
        updateSystems.Execute();
        updateSystems.Cleanup();
    }

    public void TearDown() {
        Contexts.sharedInstance.framework.gameObjectPoolService.value.Reset();

        fixedUpdateSystems.TearDown();
        updateSystems.TearDown();

        fixedUpdateSystems.DeactivateReactiveSystems();
        updateSystems.DeactivateReactiveSystems();

        // TearDown resets only these five contexts and leaves the others, such as config and
        // audio, untouched.
        Contexts.sharedInstance.game.Reset();
        Contexts.sharedInstance.gameState.Reset();
        Contexts.sharedInstance.worldGrid.Reset();
        Contexts.sharedInstance.combat.Reset();
        Contexts.sharedInstance.quest.Reset();

        enabled = false;
    }
}
