using System.Linq;
using CatQuest.Data;
using UnityEngine;
using Xunit;

/// <summary>
/// The combat jobs in the overworld as the game runs them: a player's presses, the engine's
/// animator states and clip events, and its trigger contacts.
/// </summary>
public class CombatTests
{
    static GameEntity Spawn(GameFixture game, string name, int health, int attack, Vector3 offset)
    {
        return game.Spawn(game.Data(name, health, attack), game.CatSpawn + offset).Single();
    }

    // ---- J13: melee ----

    [Fact]
    public void AnAttackLungesAtTheMonsterAndACritThirdSwingHurtsKnocksBackAndStealsLife()
    {
        using var game = new GameFixture();
        game.Config.criticalHitChance = 1f;
        game.Config.criticalDamageMultiplier = 1.5f;
        game.Config.meleeWeaponChargeDuration = 0.1f;
        // The cat wears a helmet that steals half the damage he deals.
        Equipment helmet = GameFixture.Item("VampireHelmet", EquipmentPartType.Head, PassiveType.LifeSteal, 50);
        game.SavedProgress(save =>
        {
            save.equipmentObtained.Add(helmet);
            save.catEquipment[0] = helmet;
        });
        game.Start();
        GameEntity cat = GameFixture.Cat;
        GameEntity monster = Spawn(game, "Slime", 30, 2, new Vector3(1.8f, 0f, 0f));

        // The attack state's entry lunges the cat at the monster, up to its edge (1.8 - 0.5 - 0.25).
        GameFixture.Press(PlayerAction.Attack);
        GameFixture.Enter<UnitAttackAnimatorStateBehaviour>(cat, "Attack");
        GameFixture.Frames(10);
        Assert.Equal(game.CatSpawn.x + 1.05f, cat.position.value.x, 3);

        // The third swing crits: attack 5 at 1.5 is 7; half of it (3) comes back as a heal.
        GameFixture.AnimationEvent(cat, "OnWeaponSwing", 3);
        BootFixture.Frame();
        Assert.Equal(23, monster.health.value);
        Assert.Contains("+3", GameFixture.CombatTexts());
        // The knockback pushes the monster 0.4 away from the cat.
        GameFixture.Frames(10);
        Assert.Equal(game.CatSpawn.x + 2.2f, monster.position.value.x, 3);
        Assert.False(monster.hasKnockback);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AnAttackWithNoMonsterInReachLungesAShortStepWhereTheStickPointsAndHitsNothing()
    {
        using var game = new GameFixture().Start();
        GameEntity cat = GameFixture.Cat;
        GameEntity monster = Spawn(game, "Slime", 30, 2, new Vector3(3f, 0f, 0f));

        GameFixture.PressToward(PlayerAction.Attack, Vector2.up);
        float y = cat.position.value.y;
        GameFixture.Enter<UnitAttackAnimatorStateBehaviour>(cat, "Attack");
        GameFixture.Frames(10);
        GameFixture.AnimationEvent(cat, "OnWeaponSwing", 1);
        BootFixture.Frame();

        Assert.Equal(Vector2.up, cat.facing.value);
        Assert.Equal(y + 0.4f, cat.position.value.y, 1);
        Assert.Equal(30, monster.health.value);
        Assert.Empty(GameFixture.CombatTexts());
    }

    [Fact]
    public void AMonstersAttackShowsItsTellFillingUpAndItsHitLandsOnTheCatAtTheClipsHitTime()
    {
        using var game = new GameFixture().Start();
        GameEntity cat = GameFixture.Cat;
        GameEntity brute = Spawn(game, "Brute", 30, 10, new Vector3(1.2f, 0f, 0f));

        // The attack state shows a tell as wide as the brute's reach (range 1).
        GameFixture.Enter<UnitAttackAnimatorStateBehaviour>(brute, "Attack");
        BootFixture.Frame();
        AttackTell tell = Object.FindObjectsOfType<AttackTell>().Single();
        Assert.Equal(2f, tell.transform.localScale.x);
        // A quarter of the clip is half the way to its hit.
        GameFixture.PlayTo<UnitAttackAnimatorStateBehaviour>(brute, 0.25f);
        BootFixture.Frame();
        Assert.Equal(0.5f, tell.progress, 3);
        Assert.Equal(50, cat.health.value);

        GameFixture.PlayToEnd<UnitAttackAnimatorStateBehaviour>(brute);
        BootFixture.Frame();
        Assert.Equal(40, cat.health.value);
        Assert.False(tell.gameObject.activeSelf);
        Assert.Empty(BootFixture.Exceptions);
    }

    // ---- J14: ranged attacks and projectiles ----

    [Fact]
    public void ACatWithABowShootsTheNearestMonsterInRangeAndTheShotHurtsItOnContact()
    {
        using var game = new GameFixture();
        // The ranged weapon's logic and controller as the config names them.
        game.Config.equipmentAnimation.rangedData = (SimpleRangedWeaponItemData)game.Config.weaponSettings.logicalRangedWeapon;
        Equipment bow = GameFixture.Item("Bow", EquipmentPartType.Weapon);
        bow.itemData.weaponType = WeaponType.Ranged;
        bow.itemData.magic = 3;
        bow.itemData.projectileDamageMultiplier = 1.5f;
        bow.itemData.attackRange = 5f;
        bow.itemData.projectileLaunchParams = game.Shot();
        game.SavedProgress(save =>
        {
            save.equipmentObtained.Add(bow);
            save.catEquipment[2] = bow;
        });
        game.Start();
        GameEntity cat = GameFixture.Cat;
        // Below the cat, where he does not face.
        GameEntity monster = Spawn(game, "Slime", 30, 2, new Vector3(0f, -3f, 0f));

        GameFixture.Press(PlayerAction.Attack);
        GameFixture.Enter<UnitAttackAnimatorStateBehaviour>(cat, "Attack");
        GameFixture.AnimationEvent(cat, "OnWeaponSwing", 1);
        BootFixture.Frame();
        GameEntity shot = Assert.Single(Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile));
        ProjectileViewController body = shot.projectileViewController.value;
        BootFixture.RunUntil(() => body.rb.position.y < monster.position.value.y + 0.5f, 60);
        Assert.Equal(cat.position.value.x, body.rb.position.x, 2);

        EngineLoop.Send(body.gameObject, "OnTriggerEnter2D", (Collider2D)monster.unitViewController.value.hitbox);
        BootFixture.Frame();
        // Magic 1 + 3 at the bow's 1.5: 6.
        Assert.Equal(24, monster.health.value);
        Assert.False(body.collider.enabled);
        BootFixture.RunUntil(() => !body.gameObject.activeSelf, 60);
        Assert.Empty(Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile));
        Assert.Empty(BootFixture.Exceptions);
    }

    // ---- J15: roll and the roll attack ----

    [Fact]
    public void ARollCarriesTheCatItsDistanceUnhittableAndWithTheRoyalArtItsAttackHurtsTheMonsterBeside()
    {
        using var game = new GameFixture();
        game.Config.rollDuration = 0.25f;
        game.CatData.rollDistance = 2f;
        game.CatData.magic = 10;
        game.Config.royalArtsSettings.rollAttack = game.Spell("RollAttack", SpellEffectType.Damage, 100, 0);
        game.SavedProgress(save => save.royalArtsFlags = RoyalArtsFlags.RollAttack);
        game.Start();
        GameEntity cat = GameFixture.Cat;
        GameEntity monster = Spawn(game, "Slime", 30, 2, new Vector3(0f, 1f, 0f));

        // The cat faces right since he woke; the roll state takes the command.
        GameFixture.Press(PlayerAction.Roll);
        Assert.True(cat.hasRollCommand);
        GameFixture.Enter<UnitRollAnimatorStateBehaviour>(cat, "Roll");
        Assert.True(Utils.HasUnitFlag(cat.unitFlags.value, UnitFlags.CannotGetHit));
        BootFixture.Frame();
        GameObject effect = Object.FindObjectsOfType<SpellAnimationEventHandler>().Single(h => h.gameObject.activeInHierarchy).gameObject;
        EngineLoop.Send(effect, "SpellCast");
        EngineLoop.Send(effect, "SpellCastHit");
        GameFixture.Frames(30);
        Assert.Equal(game.CatSpawn.x + 2f, cat.position.value.x, 3);
        Assert.Equal(20, monster.health.value);

        GameFixture.PlayToEnd<UnitRollAnimatorStateBehaviour>(cat);
        Assert.False(cat.isRolling);
        Assert.False(Utils.HasUnitFlag(cat.unitFlags.value, UnitFlags.CannotGetHit));
        Assert.Empty(BootFixture.Exceptions);
    }

    // ---- J16: spells ----

    [Fact]
    public void TheFirstSpellButtonCastsTheCatsSlottedSpellOnTheMonsterAndWithoutManaIsRefused()
    {
        using var game = new GameFixture();
        game.CatData.magic = 10;
        SpellAttained spell = GameFixture.Attained(game.Spell("Fireball", SpellEffectType.Damage, 100, 6));
        game.SavedProgress(save =>
        {
            save.spellsAttained.Add(spell);
            save.catSpells[0] = spell;
        });
        game.Start();
        GameEntity cat = GameFixture.Cat;
        GameEntity monster = Spawn(game, "Slime", 30, 2, new Vector3(0.8f, 0f, 0f));

        GameFixture.Press(PlayerAction.Spell1);
        Assert.Equal(4, cat.mana.value);
        // The effect clip's events: the cast, then the hit over the spell's collider. Magic 10 at 100 %.
        GameObject effect = Object.FindObjectsOfType<SpellAnimationEventHandler>().Single(h => h.gameObject.activeInHierarchy).gameObject;
        EngineLoop.Send(effect, "SpellCast");
        EngineLoop.Send(effect, "SpellCastHit");
        GameFixture.Frames(2);
        Assert.Equal(20, monster.health.value);

        // 4 mana left for a spell of 6: refused, and it costs nothing.
        GameFixture.Press(PlayerAction.Spell1);
        Assert.Equal(4, cat.mana.value);
        Assert.Single(Contexts.sharedInstance.combat.GetEntities(CombatMatcher.SpellViewController));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AnOverTimeSpellDamagesItsTargetOnEachTickOfItsDurationThenEnds()
    {
        using var game = new GameFixture();
        game.CatData.magic = 10;
        // Two ticks of magic 10 at 100 % over one second.
        SpellData data = game.Spell("Burn", SpellEffectType.Damage, 100, 0);
        data.overtimeEffects.Add(new OverTimeEffect { effect = data.instantEffects[0], duration = 1f, tick = 2 });
        data.instantEffects.Clear();
        SpellAttained spell = GameFixture.Attained(data);
        game.SavedProgress(save =>
        {
            save.spellsAttained.Add(spell);
            save.catSpells[0] = spell;
        });
        game.Start();
        GameEntity monster = Spawn(game, "Slime", 30, 2, new Vector3(0.8f, 0f, 0f));

        GameFixture.Press(PlayerAction.Spell1);
        GameObject effect = Object.FindObjectsOfType<SpellAnimationEventHandler>().Single(h => h.gameObject.activeInHierarchy).gameObject;
        EngineLoop.Send(effect, "SpellCastHit");
        GameFixture.Frames(15);
        Assert.Equal(30, monster.health.value);
        GameFixture.Frames(30);
        Assert.Equal(20, monster.health.value);
        GameFixture.Frames(30);
        Assert.Equal(10, monster.health.value);
        Assert.Empty(Contexts.sharedInstance.combat.GetEntities(CombatMatcher.SpellOverTimeEffect));
        GameFixture.Frames(60);
        Assert.Equal(10, monster.health.value);

        // Cast again, starting with a tick: the first lands at once.
        data.overtimeEffects[0].startWithTick = true;
        GameFixture.Press(PlayerAction.Spell1);
        effect = Object.FindObjectsOfType<SpellAnimationEventHandler>().Single(h => h.gameObject.activeInHierarchy && h.gameObject != effect).gameObject;
        EngineLoop.Send(effect, "SpellCastHit");
        BootFixture.Frame();
        Assert.Equal(0, monster.health.value);
    }

    // ---- J17: damage, death, revive, game over, reset ----

    [Fact]
    public void AMonsterSwungToNoHealthDiesAndIsDestroyedItsViewBackInThePool()
    {
        using var game = new GameFixture().Start();
        GameEntity monster = Spawn(game, "Slime", 3, 2, new Vector3(0.8f, 0f, 0f));
        UnitViewController view = monster.unitViewController.value;

        GameFixture.CatSwings(1);
        Assert.True(monster.isKilled);
        // This model has no death clip, so its death ends at once and it is destroyed.
        BootFixture.Frame();
        Assert.False(view.hitbox.enabled);
        Assert.False(view.gameObject.activeSelf);
        Assert.Empty(Contexts.sharedInstance.game.GetEntities(GameMatcher.Monster));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AKilledCatIsRevivedOutOfCombatAndBothDownIsGameOverThenBothWakeAtTheCheckpoint()
    {
        using var game = new GameFixture();
        game.Config.reviveCountInterval = 0.1f;
        game.Config.reviveCountRequired = 2;
        game.Config.outOfCombatReviveRate = 1;
        game.Config.outOfCombatReviveHealthPercentage = 0.5f;
        game.Config.reviveInvulDuration = 1f;
        game.Start();
        GameEntity cat = GameFixture.Cat, dog = GameFixture.Dog;
        // A brute beside the cat only; the cat hits it (5), it hits back.
        GameEntity brute = Spawn(game, "Brute", 30, 100, new Vector3(1.2f, 0f, 0f));
        GameFixture.CatSwings(1);
        Assert.Equal(25, brute.health.value);
        GameFixture.MonsterAttack(brute);
        BootFixture.Frame();
        Assert.True(cat.isKilled);
        Assert.False(dog.isKilled);
        // Once his die clip has ended, the dog (out of combat) revives him at half health, and
        // he cannot take damage for a second.
        GameFixture.Enter<UnitDieAnimatorStateBehaviour>(cat, "Die");
        GameFixture.PlayToEnd<UnitDieAnimatorStateBehaviour>(cat);
        BootFixture.RunUntil(() => !cat.isKilled, 30);
        Assert.Equal(25, cat.health.value);
        Assert.True(Utils.HasUnitFlag(cat.unitFlags.value, UnitFlags.CannotTakeDamage));
        GameFixture.Frames(90);
        Assert.False(Utils.HasUnitFlag(cat.unitFlags.value, UnitFlags.CannotTakeDamage));

        // Both down, by a brute between the two: game over once both die clips end, and the
        // monsters heal.
        GameEntity between = Spawn(game, "Brute", 30, 100, new Vector3(-0.5f, 0f, 0f));
        GameFixture.MonsterAttack(between);
        BootFixture.Frame();
        Assert.True(cat.isKilled && dog.isKilled);
        foreach (GameEntity hero in new[] { cat, dog })
        {
            GameFixture.Enter<UnitDieAnimatorStateBehaviour>(hero, "Die");
            GameFixture.PlayToEnd<UnitDieAnimatorStateBehaviour>(hero);
        }
        BootFixture.Frame();
        Assert.True(Contexts.sharedInstance.gameState.gameOver.value);
        Assert.Equal(30, brute.health.value);

        // The game-over panel fades to black and resets the overworld: both wake at the
        // checkpoint at full health, and when the cat's wake clip ends the game goes on.
        Assert.True(BootFixture.RunUntil(() => !cat.isKilled && !dog.isKilled, 900));
        Assert.Equal(50, cat.health.value);
        GameFixture.AnimationEvent(cat, "AnimationEvent_OnWakeAnimEnd");
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.input.inputState.value == InputState.World, 10));
        Assert.Equal(game.CatSpawn, cat.position.value);
        Assert.Equal(game.DogSpawn, dog.position.value);
        Assert.False(Contexts.sharedInstance.gameState.gameOver.value);
        Assert.Empty(BootFixture.Exceptions);
    }

    // ---- J29: traps ----

    [Fact]
    public void ADamageZoneHurtsTheCatInsideOncePerIntervalUntilHeLeavesAndSparesTheCompanion()
    {
        using var game = new GameFixture();
        GameObject zone = null;
        game.SceneObjects.Add(scene =>
        {
            zone = BootFixture.Child(scene, "DamageZone");
            zone.AddComponent<CircleCollider2D>();
            var trigger = zone.AddComponent<DamageTrigger>();
            BootFixture.Set(trigger, "percentageDamage", 0.1f);
            BootFixture.Set(trigger, "damageInterval", 0.5f);
        });
        game.Start();
        GameEntity cat = GameFixture.Cat, dog = GameFixture.Dog;
        Collider2D hitbox = cat.unitViewController.value.hitbox;

        EngineLoop.Send(zone, "OnTriggerEnter2D", hitbox);
        EngineLoop.Send(zone, "OnTriggerEnter2D", (Collider2D)dog.unitViewController.value.hitbox);
        BootFixture.Frame();
        Assert.Equal(45, cat.health.value);
        GameFixture.Frames(20);
        Assert.Equal(45, cat.health.value);
        GameFixture.Frames(20);
        Assert.Equal(40, cat.health.value);
        Assert.Equal(50, dog.health.value);

        EngineLoop.Send(zone, "OnTriggerExit2D", hitbox);
        EngineLoop.Send(zone, "OnTriggerExit2D", (Collider2D)dog.unitViewController.value.hitbox);
        GameFixture.Frames(60);
        Assert.Equal(40, cat.health.value);
        Assert.Empty(Contexts.sharedInstance.game.GetEntities(GameMatcher.DamageTrigger));
    }

    [Fact]
    public void ASpikeTrapOfTheSceneRisesAtATouchAndSpikesTheCatOnIt()
    {
        using var game = new GameFixture();
        game.Config.globalSpikeTrapSettings.percentageDamageToPlayer = 0.25f;
        SpikeTrapSpawner spawner = null;
        game.SceneObjects.Add(scene =>
        {
            spawner = BootFixture.Child(scene, "SpikeTrapSpawner").AddComponent<SpikeTrapSpawner>();
            spawner.transform.position = game.CatSpawn + new Vector3(1f, 1f, 0f);
            spawner.activateOnTouch = true;
            spawner.hideDelay = 0.5f;
            spawner.damageInterval = 1f;
        });
        game.Start();
        GameEntity cat = GameFixture.Cat;
        SpikeTrapBehaviour trap = spawner.spawnedEntity.spikeTrap.value;
        Assert.Equal(spawner.transform.position, trap.transform.position);
        Assert.False(trap.isLive);

        // Stepping on it shows the warning; the warning clip's event raises the spikes.
        Collider2D hitbox = cat.unitViewController.value.hitbox;
        EngineLoop.Send(trap.gameObject, "OnTriggerEnter2D", hitbox);
        BootFixture.Frame();
        Assert.Equal(50, cat.health.value);
        EngineLoop.Send(trap.gameObject, "ShowSpikes");
        BootFixture.Frame();
        Assert.Equal(37, cat.health.value);

        // Off the trap, the spikes go down after the hide delay.
        EngineLoop.Send(trap.gameObject, "OnTriggerExit2D", hitbox);
        GameFixture.Frames(40);
        Assert.False(trap.isLive);
        Assert.Equal(37, cat.health.value);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void ATurretOfTheSceneShootsOnItsIntervalAndItsShotTakesAShareOfTheCatsHealth()
    {
        using var game = new GameFixture();
        game.Config.globalTurretSettings.percentageDamageToPlayer = 0.25f;
        TurretTrapSettings ruins = game.Config.globalTurretSettings.ruinsTurretSettings;
        ruins.projectileLaunchParams = game.Shot();
        ruins.vfxOnShoot.prefab = game.Config.hitVFXData.prefab;
        // A ruins turret right of the cat, aiming left at him.
        game.SceneObjects.Add(scene =>
        {
            var turret = BootFixture.Child(scene, "Turret").AddComponent<TurretTrapSpawner>();
            turret.transform.position = game.CatSpawn + new Vector3(3f, 0f, 0f);
            turret.rotation = 180f;
            turret.distance = 5f;
            turret.speed = 10f;
            turret.interval = 4f;
        });
        game.Start();
        GameEntity cat = GameFixture.Cat;

        // It has shot since the scene woke; the next shot comes once its interval is over.
        Assert.True(BootFixture.RunUntil(() => Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile).Length == 1, 600));
        GameEntity shot = Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile)[0];
        BootFixture.Frame();
        ProjectileViewController body = shot.projectileViewController.value;
        BootFixture.RunUntil(() => body.rb.position.x < cat.position.value.x + 0.5f, 60);
        Assert.Equal(cat.position.value.y, body.rb.position.y, 2);
        // One shot per interval.
        Assert.Single(Contexts.sharedInstance.game.GetEntities(GameMatcher.Projectile));

        EngineLoop.Send(body.gameObject, "OnTriggerEnter2D", (Collider2D)cat.unitViewController.value.hitbox);
        BootFixture.Frame();
        Assert.Equal(37, cat.health.value);
        Assert.Empty(BootFixture.Exceptions);
    }
}
