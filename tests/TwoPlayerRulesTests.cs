using CatQuest.Data;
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

    [Fact]
    public void ADownedPlayerIsRevivedByThePartnerStayingAliveOutOfCombat()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var time = new UnityTimeService();
        contexts.framework.SetTimeService(time);
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.colors = new GameConfigData.Colors { revivingState = ScriptableObject.CreateInstance<ColorData>() };
        config.reviveCountInterval = 1f;
        config.outOfCombatReviveRate = 50;
        config.reviveCountRequired = 100;
        config.outOfCombatReviveHealthPercentage = 0.3f;
        config.closeFriendReviveDistance = 2f;
        contexts.config.SetGameConfig(config);

        // The partners far apart, out of combat; the cat (95 health) is down.
        var cat = SwapPlayerTests.Hero(contexts, 0, Vector3.zero, Vector2.down, out _);
        var dog = SwapPlayerTests.Hero(contexts, 1, new Vector3(10f, 0f, 0f), Vector2.down, out _);
        cat.AddPosition(Vector3.zero);
        dog.AddPosition(new Vector3(10f, 0f, 0f));
        cat.AddStats(new IntStat(95), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0),
            new FloatStat(0f), new FloatStat(0f), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0),
            new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0), new IntStat(0),
            new IntStat(0), new IntStat(0), new IntStat(0), ElementalType.Neutral);
        cat.AddHealth(0);
        cat.isKilled = true;
        var revive = new PlayerReviveSystem(contexts);
        System.Action second = () =>
        {
            EngineLoop.Frame(1f);
            time.Execute();
            revive.Execute();
        };

        // Nothing counts while the death animation plays.
        second();
        Assert.False(cat.hasReviveCount);
        cat.unitFlags.value |= UnitFlags.DieAnimEnded;

        // 50 a second of the 100 needed: up after two seconds, at 30% health and briefly
        // untouchable.
        second();
        Assert.Equal(50, cat.reviveCount.value);
        Assert.True(cat.isKilled);
        second();
        Assert.False(cat.isKilled);
        Assert.True(cat.isRevived);
        Assert.Equal(28, cat.health.value);
        Assert.True(cat.unitFlags.value.HasUnitFlag(UnitFlags.CannotTakeDamage));
        Assert.False(cat.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded));
        Assert.False(cat.hasReviveCount);
    }
}
