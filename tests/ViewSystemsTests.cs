/*
 * Each test starts a fixture and sets any config values it needs before Start. It then spawns
 * slimes next to the cat and steps frames one at a time, reading entity components and animator
 * state between frames. Swing and AnimatorParameter are the shared helpers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Hit stop, water walking, the death effect and threat decay, in the overworld as GameSystems runs
/// it: the heroes take Rewired input, the engine sends the clips' and triggers' messages.
/// </summary>
public class ViewSystemsTests
{
    /// <summary>The cat presses Attack and its clip's swing event comes.</summary>
    static void Swing()
    {
        GameFixture.Press(PlayerAction.Attack);
        GameFixture.AnimationEvent(GameFixture.Cat, "OnWeaponSwing", 1);
    }

    static object AnimatorParameter(GameEntity unit, int hash)
    {
        // Reads the animator's parameter dictionary by field name, and a parameter that was never
        // set comes back as null.
        var parameters = BootFixture.Get<Dictionary<int, object>>(unit.unitViewController.value.model.animator, "parameters");
        return parameters.TryGetValue(hash, out object value) ? value : null;
    }

    [Fact]
    public void AMeleeHitHoldsBothUnitsAnimatorsAtTheHitStopSpeedForTheConfiguredFramesThenOne()
    {
        using (var game = new GameFixture())
        {
            // The hit stop speed and frame count are set before Start.
            game.Config.hitStopAnimatorSpeed = 0.1f;
            game.Config.normalHitStopFrames = 3;
            game.Start();
            GameEntity monster = game.Spawn(game.Data("Slime", 30, 1), game.CatSpawn + Vector3.right * 0.6f)[0];
            Animator cat = GameFixture.Cat.unitViewController.value.model.animator;
            Animator slime = monster.unitViewController.value.model.animator;

            Swing();
            // For three frames after the swing, both animators stay at 0.1. The fourth frame
            // restores 1 and removes hitStop from both units.
            for (int frame = 0; frame < 3; frame++)
            {
                BootFixture.Frame();
                Assert.Equal((0.1f, 0.1f), (cat.speed, slime.speed));
            }
            BootFixture.Frame();
            Assert.Equal((1f, 1f), (cat.speed, slime.speed));
            Assert.False(GameFixture.Cat.hasHitStop || monster.hasHitStop);
        }
    }

    [Fact]
    public void AHeroOffTheLandIsOnWaterAndSlowedAndBackOnLandLosesBoth()
    {
        using (var game = new GameFixture())
        {
            // -0.5 on a move speed of 1 gives the 0.5 checked on water.
            game.Config.waterWalkingSpdMod = -0.5f;
            // The overworld's land: a strip round the heroes' spawn, water beyond it.
            game.SceneObjects.Add(scene =>
            {
                var land = BootFixture.Child(scene, "Land");
                land.layer = LayerMask.NameToLayer("Land");
                land.transform.position = game.CatSpawn;
                // A 1 by 4 box centred on the spawn leaves land 0.5 either side on x. Walking
                // right for 60 frames takes the cat past it, and walking left for 60 brings it
                // back within that 0.5.
                land.AddComponent<BoxCollider2D>().size = new Vector2(1f, 4f);
            });
            game.Start();
            GameEntity cat = GameFixture.Cat;
            Assert.False(cat.hasWaterWalkingStatMod);
            Assert.Equal(1f, cat.stats.moveSpeed.Value);

            GameFixture.Move(Vector2.right, 60);
            Assert.True(cat.position.value.x > game.CatSpawn.x + 0.5f);
            Assert.True(cat.hasWaterWalkingStatMod);
            Assert.Equal(0.5f, cat.stats.moveSpeed.Value);
            // IsOnWater is stored as a bool, so the boxed true is compared.
            Assert.Equal(true, AnimatorParameter(cat, Constants.AnimatorHash.IsOnWaterParam));

            GameFixture.Move(Vector2.left, 60);
            Assert.True(Mathf.Abs(cat.position.value.x - game.CatSpawn.x) < 0.5f);
            Assert.False(cat.hasWaterWalkingStatMod);
            Assert.Equal(1f, cat.stats.moveSpeed.Value);
            Assert.Equal(false, AnimatorParameter(cat, Constants.AnimatorHash.IsOnWaterParam));
        }
    }

    [Fact]
    public void AKilledMonsterGivesExactlyOneDeathEffect()
    {
        // Start returns the fixture, so it can be chained inside the using.
        using (var game = new GameFixture().Start())
        {
            // Health 1 lets a single swing kill the slime.
            GameEntity monster = game.Spawn(game.Data("Slime", 1, 1), game.CatSpawn + Vector3.right * 0.6f)[0];
            int deathEffects = 0;
            // Counts, as they are added, only the VFX entities that have a position and whose data
            // is the configured death effect.
            Contexts.sharedInstance.game.GetGroup(GameMatcher.AllOf(GameMatcher.VFX, GameMatcher.Position)).OnEntityAdded +=
                (group, e, index, component) => deathEffects += e.vFX.data == game.Config.deathVFXData ? 1 : 0;

            Swing();
            GameFixture.Frames(10);
            Assert.False(monster.isEnabled);
            // The count is exactly one over ten frames, so the effect is not raised again on each
            // frame after the kill.
            Assert.Equal(1, deathEffects);
        }
    }

    [Fact]
    public void TwoMonstersInCombatBothLoseThreatOverTheSameIntervals()
    {
        using (var game = new GameFixture().Start())
        {
            GameEntity[] monsters = game.Spawn(game.Data("Slime", 30, 1), game.CatSpawn + Vector3.right * 0.6f, 2);
            // The cat walks into each monster's aggro radius, then into the combat sensor it switches on.
            Collider2D hitbox = GameFixture.Cat.unitViewController.value.hitbox;
            foreach (GameEntity m in monsters)
                EngineLoop.Send(m.unitViewController.value.transform.Find("AggroSensor").gameObject, "OnTriggerEnter2D", hitbox);
            // A frame in between lets the aggro reaction switch on the combat sensor before the
            // sensor is entered.
            BootFixture.Frame();
            foreach (GameEntity m in monsters)
                EngineLoop.Send(m.unitViewController.value.combatSensor.gameObject, "OnTriggerEnter2D", hitbox);

            // One swing hits both; then the threat fades, over about a second.
            Swing();
            BootFixture.Frame();
            // Threat is sampled before each frame, so the first sample is the value just after the
            // hit.
            var threat = new List<(int, int)>();
            for (int frame = 0; frame < 90; frame++)
            {
                threat.Add((monsters[0].aIState.p1threat, monsters[1].aIState.p1threat));
                BootFixture.Frame();
            }
            Assert.True(threat[0].Item1 >= 2);
            Assert.All(threat, t => Assert.Equal(t.Item1, t.Item2));
            Assert.Equal((0, 0), threat.Last());
            // Both monsters stay in combat mode even though their threat has reached zero.
            Assert.All(monsters, m => Assert.True(m.isInCombatMode));
        }
    }
}
