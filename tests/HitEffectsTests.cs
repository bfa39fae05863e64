using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The view side of a hit as the view and event systems show it: a pooled hit effect at the
/// target, a floating damage number, and the HUD's health bar.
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

    [Fact]
    public void APlayersHealthBarFollowsTheDamageHeTakesAndShowsItNegated()
    {
        using (var world = new Overworld())
        {
            GameEntity player = world.Player(0, new Vector3(35f, 35f, 0f));
            world.Player(1, new Vector3(34f, 35f, 0f));
            world.Frames(2);

            // The HUD's panel for player 1, as the prefab has it: bars on a canvas.
            var panelObject = new GameObject("Player1Panel");
            panelObject.AddComponent<Canvas>();
            var panel = panelObject.AddComponent<PlayerWorldPanel>();
            panel.hpFill = Bar(panelObject, "HP");
            panel.manaFill = Bar(panelObject, "Mana");
            panel.RegisterPlayerListeners(player);

            // The first change snaps the bar; later ones fill over a few frames.
            world.contexts.combat.CreateDamage(player, 10);
            world.Frame();
            Assert.Equal(0.8f, panel.hpFill.foregroundBar.fillAmount, 3);
            CombatTextBehaviour text = Object.FindObjectsOfType<CombatTextBehaviour>().Single(t => t.gameObject.activeSelf);
            Assert.Equal("-10", text.textMesh.text);
            world.contexts.combat.CreateDamage(player, 10);
            world.Frame();
            Assert.True(panel.hpFill.foregroundBar.fillAmount > 0.6f);
            world.Frames(30);
            Assert.Equal(0.6f, panel.hpFill.foregroundBar.fillAmount, 3);
        }
    }

    static FillBar Bar(GameObject panel, string name)
    {
        var go = Overworld.Child(panel, name);
        go.SetActive(false);
        var bar = go.AddComponent<FillBar>();
        bar.foregroundBar = go.AddComponent<UnityEngine.UI.Image>();
        Overworld.Set(bar, "barBaseRectTransform", go.AddComponent<RectTransform>());
        go.SetActive(true);
        return bar;
    }
}
