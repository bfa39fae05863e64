using UnityEngine;
using Xunit;

public class TwoPlayerRulesTests
{
    static GameEntity Hero(Contexts contexts, PlayerCharacter character, int playerId)
    {
        var e = contexts.game.CreateEntity();
        e.AddPlayerCharacter(character);
        e.AddPlayerId(playerId);
        e.isPlayerControlled = true;
        e.AddUnitFlags(UnitFlags.None);
        return e;
    }

    [Fact]
    public void InTwoPlayerModeTheCatIsPlayerOneAndTheDogPlayerTwoAndNeitherIsLedByTheAI()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.gameState.SetGameStateFlags(GameStateFlags.None);
        contexts.gameState.SetGameOver(false);
        contexts.gameState.ReplaceGameMode(GameMode.SinglePlayer);

        // Alone, the player has swapped to the dog: the cat follows as the AI companion.
        var dog = Hero(contexts, PlayerCharacter.Dog, 0);
        var cat = Hero(contexts, PlayerCharacter.Cat, 1);
        contexts.gameState.isPlayer1Cat = false;
        var system = new UpdateGameStateSystem(contexts);
        system.Execute();
        Assert.True(cat.isAIPlayer);
        Assert.False(dog.isAIPlayer);

        // A second player joins (the settings' game-mode toggle).
        contexts.gameState.ReplaceGameMode(GameMode.TwoPlayer);
        system.Execute();
        Assert.Same(cat, contexts.game.GetEntityWithPlayerId(0));
        Assert.Same(dog, contexts.game.GetEntityWithPlayerId(1));
        Assert.False(cat.isAIPlayer);
        Assert.False(dog.isAIPlayer);
        Assert.True(contexts.gameState.isPlayer1Cat);
    }

    [Fact]
    public void InTwoPlayerModeDamageToMonstersIsDividedByTheCoopModifierAndRoundedDown()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.coopHealthModifier = 1.5f;
        contexts.config.SetGameConfig(config);

        var monster = contexts.game.CreateEntity();
        monster.isMonster = true;
        monster.AddHealth(100);
        monster.AddStats(new IntStat(100), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0),
            new FloatStat(0f), new FloatStat(0f), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0),
            new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0),
            new IntStat(0), new IntStat(0), new IntStat(0), ElementalType.Neutral);
        var applyDamage = new ApplyDamageSystem(contexts);
        System.Action<int> hit = damage =>
        {
            var e = contexts.combat.CreateEntity();
            e.AddTarget(monster);
            e.AddDamage(damage);
            applyDamage.Execute();
            e.Destroy();
        };

        contexts.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        hit(10);
        Assert.Equal(90, monster.health.value);

        contexts.gameState.ReplaceGameMode(GameMode.TwoPlayer);
        hit(10);
        Assert.Equal(84, monster.health.value);
    }
}
