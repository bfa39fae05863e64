/*
 * Drives the catnap sequence for entities holding a catnap command. Each entity plays the die
 * animation. Once that animation has ended, the entity's mana and health are refilled from its
 * stats, with a heal sound and a flash. In two-player mode each unit wakes as soon as its own
 * animation ends. Otherwise every catnapper must finish before any of them wakes, and fewer than
 * two catnappers falls back to the per-unit path. While catnappers exist, all enemy HP is reset
 * each frame.
 */
using System.Collections.Generic;
using Entitas;

public class CatnapViewSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private GameStateContext gameStateContext;
    private AudioContext audioContext;
    private ConfigContext configContext;
    private GameContext gameContext;

    readonly IGroup<GameEntity> catnappers;

	private List<GameEntity> entities = new List<GameEntity>();

    public CatnapViewSystem(Contexts contexts)
    {
        combatContext = contexts.combat;
        gameStateContext = contexts.gameState;
        audioContext = contexts.audio;
        configContext = contexts.config;
        gameContext = contexts.game;

        catnappers = contexts.game.GetGroup(GameMatcher.CatnapCommand);
    }

    public void Execute()
    {
        if(gameStateContext.IsTwoPlayerMode()) {
            ExecuteTwoPlayer();
        } else {
            ExecuteSinglePlayer();
        }
    }

    void ExecuteSinglePlayer()
    {
        catnappers.GetEntities(entities);

        // if someone has died but the other lives on, just end it.
        if (entities.Count < 2)
        {
            // The per-unit path also returns early when no catnappers remain at all.
            ExecuteTwoPlayer();
            return;
        }

        // Units whose die animation has ended are refilled every frame until all of them wake
        // together.
        int wakeupCount = 0;
        foreach (var entity in entities) {
            var vc = entity.unitViewController.value;
            // The die state is requested on each frame while DieAnimStarted is unset.
            if(!entity.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimStarted)) {
                vc.SetAnimatorState(Constants.AnimatorHash.DieState);
            }
            
            if(entity.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded)) {
                entity.ReplaceMana(entity.stats.mana.Value);
                entity.ReplaceHealth(entity.stats.health.Value);

                wakeupCount++;

                audioContext.CreateSFX(configContext.gameConfig.value.catnapHeal);
                entity.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.catnapHealFlash.color, 0.15f);
            }
        }

        // Waking needs every catnapper finished; for example, two entities with one animation
        // ended give a count of 1 of 2, so both keep sleeping.
        if (wakeupCount == entities.Count)
        {
            foreach (var entity in entities)
            {
                WakePlayer(entity);
            }
        }

        // This runs on every frame that catnappers exist, not only on the frame they wake.
        gameContext.ResetAllEnemyHP();
    }

    void ExecuteTwoPlayer()
    {
        catnappers.GetEntities(entities);
        // With no catnappers the method returns before enemy HP is touched.
        if(catnappers.count == 0) {
            return;
        }

        foreach (var entity in entities) {
            var vc = entity.unitViewController.value;
            if(!entity.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimStarted)) {
                vc.SetAnimatorState(Constants.AnimatorHash.DieState);
            }
            
            if(entity.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded)) {
                entity.ReplaceMana(entity.stats.mana.Value);
                entity.ReplaceHealth(entity.stats.health.Value);

                audioContext.CreateSFX(configContext.gameConfig.value.catnapHeal);
                entity.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.catnapHealFlash.color, 0.15f);
                // Each unit wakes on its own as soon as its own animation has ended.
                WakePlayer(entity);
            }
        }

        gameContext.ResetAllEnemyHP();
    }

    /// <summary>
    /// Plays the wake state and removes the catnap command so the entity leaves the group. It also
    /// clears both die-animation flags so a later catnap starts the animation again.
    /// </summary>
    void WakePlayer(GameEntity e) {
        e.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
        e.RemoveCatnapCommand();
        e.unitFlags.value = Utils.UnsetUnitFlag(e.unitFlags.value, UnitFlags.DieAnimStarted | UnitFlags.DieAnimEnded);
    }
}
