/*
 * Turns queued pause and unpause command entities into an actual pause state. A pause ORs its
 * flags into the unique pause component. If TimeScale is among the held flags, time freezes;
 * otherwise both players leave combat, monsters halt and projectiles are cleared while time keeps
 * running. An unpause clears all flags, restores normal time and re-enables monster behavior
 * trees, and TearDown performs the same flag and time reset. Each command entity is marked
 * destroyed once handled.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public class ProcessPauseCommandSystem : ReactiveSystem<GameStateEntity>, ITearDownSystem
{
    private GameStateContext gameStateContext;
    private GameContext gameContext;

    public ProcessPauseCommandSystem(Contexts contexts) : base(contexts.gameState) 
    {
        gameStateContext = contexts.gameState;
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        foreach (var entity in entities)
        {
            PauseCommand command = entity.pauseCommand.command;
            PauseFlags flags = entity.pauseCommand.flags;

            if (command == PauseCommand.Pause)
            {
                gameStateContext.pause.flags |= flags;

                entity.isDestroyed = true;

                // Pause game and stop time
                if (gameStateContext.HasPauseFlag(PauseFlags.TimeScale))
                {
                    Time.timeScale = 0f;
                }
                else
                {
                    this.TakeCharactersOutOfCombatMode();
                    this.DisableMonsterBehaviorTreeControllers();
                    gameContext.ClearSpawnedProjectiles();
                }
            }

            if (command == PauseCommand.Unpause)
            {
                // A single unpause clears every held flag, including those set by other pause
                // requests.
                gameStateContext.pause.flags = PauseFlags.None;
                Time.timeScale = 1f;

                entity.isDestroyed = true;

                this.EnableMonsterBehaviorTreeControllers();
            }
        }
    }

    protected override bool Filter(GameStateEntity entity)
    {
        return entity.hasPauseCommand;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.PauseCommand);
    }

   
    public void TearDown()
    {
        gameStateContext.pause.flags = PauseFlags.None;
        Time.timeScale = 1f;
    }
	
    private void TakeCharactersOutOfCombatMode()
    {		
		// Players are looked up by character rather than by player ID, so both are handled
		// whichever one is player 1.
		GameEntity player1 = gameContext.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
		player1.isInCombatMode = false;
		
		GameEntity player2 = gameContext.GetEntityWithPlayerCharacter(PlayerCharacter.Dog);
		player2.isInCombatMode = false;
    }

    private void EnableMonsterBehaviorTreeControllers()
    {
        var monsters = gameContext.GetEntities(GameMatcher.Monster);
        foreach (var monster in monsters)
        {
            if (monster.hasBehaviorTreeController)
            {
                var controller = monster.behaviorTreeController.value;
                controller.EnableBehavior();
            }
        }
    }

    private void DisableMonsterBehaviorTreeControllers()
    {
        var monsters = gameContext.GetEntities(GameMatcher.Monster);
        foreach (var monster in monsters)
        {
            var unitViewController = monster.unitViewController.value;
            // Attacking monsters that have a model switch to the idle animator state. Every
            // monster then stops moving before its behavior tree is disabled.
            if (unitViewController.model != null && monster.isAttacking)
            {
                unitViewController.SetAnimatorState(Constants.AnimatorHash.IdleState);
            }

            monster.isMoving = false;

            if (monster.hasBehaviorTreeController)
            {
                var controller = monster.behaviorTreeController.value;
                controller.DisableBehavior();
            }
        }
    }
}
