using UnityEngine;
using Xunit;

public class CollectAndLevelUpTests
{
    [Fact]
    public void ASlainMonstersOrbsTakenByTheCatsCollectorAddTheirGoldAndTheirExpLevelsBothHeroesTwice()
    {
        using var game = new GameFixture();
        game.Config.playerHealthGrowthMultiplier = game.Config.playerAttackGrowthMultiplier = 0.1f;
        var slime = game.Data("Slime", 1, 1);
        (slime.baseGoldDrop, slime.numberGoldOrbsDropped) = (9, 3);
        (slime.baseExpDrop, slime.numberExpOrbsDropped) = (201, 3);
        game.Start();
        game.Spawn(slime, game.CatSpawn + new Vector3(0.8f, 0f, 0f));

        // One swing slays it; three gold and three exp orbs scatter where it fell.
        GameFixture.CatSwings(1);
        GameFixture.Frames(30);
        Collectible[] orbs = Object.FindObjectsOfType<Collectible>();
        Assert.Equal(6, orbs.Length);

        // The cat's collector touches each orb, and each collect clip's event takes it.
        foreach (Collectible orb in orbs)
            EngineLoop.Send(orb.gameObject, "OnTriggerEnter2D", GameFixture.Cat.unitViewController.value.collectorBox);
        foreach (Collectible orb in orbs)
            EngineLoop.Send(BootFixture.Get<Animation>(orb, "animation").gameObject, "OnCollect");
        BootFixture.Frame();

        var state = Contexts.sharedInstance.gameState;
        Assert.DoesNotContain(orbs, o => o.gameObject.activeInHierarchy);
        Assert.Equal(9, state.gold.value);
        // Level 1 needs 50 exp and level 2 needs 141: 201 is two levels and 10 over.
        Assert.Equal((3, 10), (state.level.value, state.experience.value));
        // Health grows by 5 a level and attack by 1 (a tenth, rounded up), both refilled.
        foreach (GameEntity hero in new[] { GameFixture.Cat, GameFixture.Dog })
            Assert.Equal((60, 7, 60), (hero.stats.health.baseValue, hero.stats.attack.baseValue, hero.health.value));
        Assert.Equal((3, 10), (state.savedGame.value.level, state.savedGame.value.exp));
        Assert.Empty(BootFixture.Exceptions);
        Assert.Equal("Level 3", Contexts.sharedInstance.gUI.gUIBase.value.panelCollection.levelUp.levelText.text);
    }
}
