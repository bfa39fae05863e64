using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Rewired;
using UnityEngine;
using Xunit;

/// <summary>The rules of local co-op in the world; the title's co-op choice is where these tests begin.</summary>
public class TwoPlayerRulesTests
{
    static GameFixture CoopGame()
    {
        var game = new GameFixture();
        // What the title's Co-op item leaves once two controllers are assigned.
        Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);
        ReInput.players.GetPlayer(1).isPlaying = true;
        return game;
    }

    [Fact]
    public void EachPlayerWalksTheirOwnHeroAndMonstersTakeTheCoopShareOfAHit()
    {
        using var game = CoopGame();
        game.Config.coopHealthModifier = 1.5f;
        game.Start();
        GameEntity cat = GameFixture.Cat, dog = GameFixture.Dog;
        Assert.False(cat.isAIPlayer || dog.isAIPlayer);
        Assert.False(dog.hasAIBehavior);

        // Player two's stick walks the dog up; both heroes pull the camera.
        GameFixture.Move(Vector2.up, 30, 1);
        Assert.Equal(game.CatSpawn, cat.view.transform.position);
        Assert.Equal(game.DogSpawn.y + 0.5f, dog.view.transform.position.y, 1);
        Assert.InRange(ProCamera2D.Instance.TargetsMidPoint.x, game.DogSpawn.x + 0.1f, game.CatSpawn.x - 0.1f);

        // Action alone swaps nothing in co-op.
        GameFixture.Press(PlayerAction.Action);
        BootFixture.Frame();
        Assert.Same(cat, GameFixture.Cat);
        Assert.NotEqual(Constants.AnimatorHash.SwapState, cat.unitViewController.value.model.animator.GetCurrentAnimatorStateInfo(0).shortNameHash);

        // The cat's swing of 5 takes floor(5 / 1.5) = 3 from a monster.
        GameEntity monster = game.Spawn(game.Data("Slime", 100), game.CatSpawn + Vector3.right * 0.8f).Single();
        GameFixture.Press(PlayerAction.Attack);
        GameFixture.Enter<UnitAttackAnimatorStateBehaviour>(cat, "Attack");
        GameFixture.AnimationEvent(cat, "OnWeaponSwing", 0);
        GameFixture.Frames(2);
        Assert.Equal(97, monster.health.value);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AHeroDownedByLavaIsRevivedOutOfCombatWhileThePartnerLives()
    {
        using var game = CoopGame();
        game.Config.reviveCountInterval = 1f;
        game.Config.outOfCombatReviveRate = 50;
        game.Config.reviveCountRequired = 100;
        game.Config.outOfCombatReviveHealthPercentage = 0.3f;
        game.Config.reviveInvulDuration = 1f;
        DamageTrigger lava = null;
        game.SceneObjects.Add(root =>
        {
            lava = BootFixture.Child(root, "Lava").AddComponent<DamageTrigger>();
            BootFixture.Set(lava, "percentageDamage", 1f);
        });
        game.Start();
        GameEntity cat = GameFixture.Cat;

        // The whole of its health at once: down; the die clip plays to its end.
        EngineLoop.Send(lava.gameObject, "OnTriggerEnter2D", cat.unitViewController.value.hitbox);
        GameFixture.Frames(2);
        Assert.True(cat.isKilled);
        GameFixture.Enter<UnitDieAnimatorStateBehaviour>(cat, "Die");
        GameFixture.PlayToEnd<UnitDieAnimatorStateBehaviour>(cat);

        // 50 a second of the 100 needed: up after two seconds at 30% of 50, and untouchable for a second.
        GameFixture.Frames(61);
        Assert.Equal(50, cat.reviveCount.value);
        Assert.True(cat.isKilled);
        GameFixture.Frames(60);
        Assert.False(cat.isKilled);
        Assert.Equal(15, cat.health.value);
        Assert.True(cat.unitFlags.value.HasUnitFlag(UnitFlags.CannotTakeDamage));
        Assert.False(cat.hasReviveCount);
        GameFixture.Frames(61);
        Assert.False(cat.unitFlags.value.HasUnitFlag(UnitFlags.CannotTakeDamage));
        Assert.Empty(BootFixture.Exceptions);
    }
}
