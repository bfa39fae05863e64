using UnityEngine;
using Xunit;

/// <summary>
/// Pause and unpause commands as the game-state systems apply them: a monster-AI pause stops the
/// fight without stopping time, a full pause stops time, and unpause clears every flag.
/// </summary>
public class PauseTests
{
    [Fact]
    public void AMonsterPauseEndsTheFightAFullPauseStopsTimeAndUnpauseClearsBoth()
    {
        using (var world = new Overworld())
        {
            GameEntity player = world.Player(0, new Vector3(35f, 35f, 0f));
            GameEntity companion = world.Player(1, new Vector3(34f, 35f, 0f));
            GameEntity monster = world.contexts.game.CreateMonster(world.Data(100), 1, new Vector3(35.8f, 35f, 0f), Vector2.left, 0f);
            world.Frames(3);
            player.isInCombatMode = true;
            companion.isInCombatMode = true;
            monster.isMoving = true;
            GameStateContext gameState = world.contexts.gameState;

            gameState.CreatePauseCommand(PauseFlags.Half);
            world.Frame();
            Assert.True(gameState.HasPauseFlag(PauseFlags.MonsterAI));
            Assert.False(player.isInCombatMode || companion.isInCombatMode);
            Assert.False(monster.isMoving);
            Assert.Equal(1f, Time.timeScale);

            // Flags add up: the inventory's full pause on top stops time.
            gameState.CreatePauseCommand(PauseFlags.Full);
            world.Frame();
            Assert.Equal(0f, Time.timeScale);

            gameState.CreateUnpauseCommand();
            world.Frame();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(gameState.HasPauseFlag(PauseFlags.MonsterAI));
            Assert.Empty(gameState.GetEntities(GameStateMatcher.PauseCommand));
        }
    }
}
