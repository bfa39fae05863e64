using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The view side of a hit as the view systems show it: a pooled hit effect at the target and a
/// floating damage number, each going back to its pool when its animation ends.
/// </summary>
public class HitEffectsTests
{
    [Fact]
    public void AHitShowsAPooledHitEffectAndTheDamageNumberUntilTheirAnimationsEnd()
    {
        using (var world = new Overworld())
        {
            GameEntity player = world.Player(0, new Vector3(35f, 35f, 0f));
            world.Player(1, new Vector3(34f, 35f, 0f));
            GameEntity monster = world.contexts.game.CreateMonster(world.Data(100), 1, new Vector3(35.8f, 35f, 0f), Vector2.left, 0f);
            world.Frames(3);

            world.contexts.combat.CreateAttack(player, 1);
            world.Frame();

            int damage = 100 - monster.health.value;
            Assert.True(damage > 0);
            VFX hit = Object.FindObjectsOfType<VFX>().Single(v => v.gameObject.activeSelf);
            Assert.Equal(monster.view.transform.position, hit.transform.position);
            Assert.True(hit.animator.enabled);
            CombatTextBehaviour text = Object.FindObjectsOfType<CombatTextBehaviour>().Single(t => t.gameObject.activeSelf);
            Assert.Equal(damage.ToString(), text.textMesh.text);
            Assert.Empty(world.contexts.game.GetEntities(GameMatcher.VFX));

            // The engine leaves the effect's active state; the text's tween runs out.
            hit.animator.GetBehaviour<VFXActiveAnimatorStateBehaviour>().OnStateExit(hit.animator, default(AnimatorStateInfo), 0);
            Assert.False(hit.gameObject.activeSelf);
            world.Frames(60);
            Assert.False(text.gameObject.activeSelf);
        }
    }
}
