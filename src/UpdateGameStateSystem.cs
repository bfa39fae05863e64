/*
 * On each execute, keeps derived game-state values in step with the two player entities. It sets
 * or clears CannotInteract depending on whether anything senses either player. It turns game over
 * on once both players are killed and their death animations have ended. It also assigns AI
 * control: player 2 is AI in single player, and in two player the cat is forced to ID 0, the dog
 * to ID 1, and neither is AI.
 */
using Entitas;
using UnityEngine;

public class UpdateGameStateSystem : IExecuteSystem
{
    private readonly GameStateContext gameStateContext;

	public UpdateGameStateSystem(Contexts contexts)
	{
		gameStateContext = contexts.gameState;
	}

    public void Initialize()
    {
        
    }

    public void Execute()
    {
        // Game mode
        GameMode mode = gameStateContext.gameMode.value;

        GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);        
        CombatEntity p1Sensed = Contexts.sharedInstance.combat.GetEntityWithSensedBy(p1);
        CombatEntity p2Sensed = Contexts.sharedInstance.combat.GetEntityWithSensedBy(p2);
        // A player counts as sensed only when a sensing entity exists for it and lists at least
        // one source.
        bool beingSensed = (p1Sensed != null && p1Sensed.sensedBy.sources.Count > 0)
            || (p2Sensed != null && p2Sensed.sensedBy.sources.Count > 0);
        if (beingSensed)
        {
            gameStateContext.gameStateFlags.value |= GameStateFlags.CannotInteract;
        }
        else
        {
            gameStateContext.gameStateFlags.value &= ~GameStateFlags.CannotInteract;
        }

        // Requiring gameOver to be false makes this fire once; ResetGameStateSystem clears the
        // flag again.
        bool gameoverIsTriggered = !gameStateContext.gameOver.value &&
            p1.isKilled && Utils.HasUnitFlag(p1.unitFlags.value, UnitFlags.DieAnimEnded) &&
            p2.isKilled && Utils.HasUnitFlag(p2.unitFlags.value, UnitFlags.DieAnimEnded);
        if (gameoverIsTriggered)
        {
            gameStateContext.ReplaceGameOver(true);
        }

        // AI Player
        if (mode == GameMode.SinglePlayer)
        {
            p1.isAIPlayer = false;
            p2.isAIPlayer = true;
        }

        if (mode == GameMode.TwoPlayer)
        {
            GameEntity cat = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
            GameEntity dog = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Dog);

            // Change position
            if (p1 != cat || p2 != dog)
            {
                // Both IDs are removed before re-adding so the lookups end with cat at 0 and dog
                // at 1. Example: dog at 0 and cat at 1 become cat at 0 and dog at 1.
                cat.RemovePlayerId();
                dog.RemovePlayerId();

                cat.AddPlayerId(0);
                dog.AddPlayerId(1);

                gameStateContext.isPlayer1Cat = true;
            }

            p1.isAIPlayer = false;
            p2.isAIPlayer = false;
        }
    }
}
