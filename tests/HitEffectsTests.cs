using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The view side of a hit as the game shows it: a pooled hit effect at the target, a floating
/// damage number, and the HUD's health bar.
/// </summary>
public class HitEffectsTests
{
    [Fact]
    public void ASwingShowsAPooledHitEffectAtTheMonsterAndTheDamageNumberUntilTheirAnimationsEnd()
    {
        using var game = new GameFixture().Start();
        GameEntity monster = game.Spawn(game.Data("Slime", 30, 2), game.CatSpawn + new Vector3(0.8f, 0f, 0f)).Single();

        GameFixture.CatSwings(1);

        Assert.Equal(25, monster.health.value);
        VFX hit = Object.FindObjectsOfType<VFX>().Single();
        Assert.Equal(monster.view.transform.position, hit.transform.position);
        Assert.Equal(new[] { "5" }, GameFixture.CombatTexts());
        Assert.Empty(Contexts.sharedInstance.game.GetEntities(GameMatcher.VFX));

        // The engine leaves the effect's active state; the text's tween runs out.
        hit.animator.GetBehaviour<VFXActiveAnimatorStateBehaviour>().OnStateExit(hit.animator, default(AnimatorStateInfo), 0);
        Assert.False(hit.gameObject.activeSelf);
        GameFixture.Frames(60);
        Assert.Empty(GameFixture.CombatTexts());
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void TheHUDsHealthBarFollowsTheDamageTheCatTakesAndTheNumberShowsItNegated()
    {
        using var game = new GameFixture().Start();
        GameEntity brute = game.Spawn(game.Data("Brute", 30, 10), game.CatSpawn + new Vector3(1.2f, 0f, 0f)).Single();
        FillBar bar = Contexts.sharedInstance.gUI.gUIBase.value.hUDController.player1WorldPanel.hpFill;

        // The bar fills down to the new share over a few frames.
        GameFixture.MonsterAttack(brute);
        BootFixture.Frame();
        Assert.Equal(new[] { "-10" }, GameFixture.CombatTexts());
        Assert.True(bar.foregroundBar.fillAmount > 0.8f);
        GameFixture.Frames(30);
        Assert.Equal(0.8f, bar.foregroundBar.fillAmount, 3);
        Assert.Empty(BootFixture.Exceptions);
    }
}
