using System;
using System.Collections.Generic;
using System.IO;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class InventoryCommandTests
{
    // What the game has before GameStateSystems initialize: the config, the databases (empty, as
    // no asset is here), no saved game on disk, and the two local players GameSystems creates.
    internal static Contexts NewGame(int heroMana)
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        // Its serialized groups, as the engine's deserializer leaves them (never null).
        config.sounds = new GameConfigData.Sounds();
        config.cameraTransitions = new GameConfigData.CameraTransitions();
        config.prefabs = new GameConfigData.Prefabs();
        contexts.config.SetGameConfig(config);
        contexts.framework.SetFeatures(Features.Localization);
        contexts.framework.SetSavedSettings(new SavedSettings());
        Database<EquipmentDatabase>();
        Database<SpellDatabase>();
        Database<TriggerDatabase>();
        Database<PortalIDDatabase>();
        Database<KeyDatabase>();
        Database<QuestDatabase>();
        var unit = ScriptableObject.CreateInstance<UnitData>();
        unit.health = 100;
        unit.mana = heroMana;
        for (int id = 0; id < 2; id++)
        {
            // CreateNPC gives the unit its stats from the data; the heroes are not NPCs.
            var hero = contexts.game.CreateNPC(unit, Vector3.zero, Vector2.down);
            hero.isNPC = false;
            hero.isPlayerControlled = true;
            hero.AddPlayerId(id);
            hero.AddMana(heroMana);
            hero.AddUnitFlags(UnitFlags.None);
            hero.AddHealth(unit.health);
        }
        return contexts;
    }

    internal static T Database<T>() where T : ScriptableObject, IDatabase
    {
        var database = ScriptableObject.CreateInstance<T>();
        typeof(T).GetField("entries").SetValue(database, Activator.CreateInstance(typeof(T).GetField("entries").FieldType));
        Resources.Register(typeof(T).Name, database);
        return database;
    }

    // A PlayMaker action entered as its machine's state would enter it, on the given object.
    internal static void Enter(FsmStateAction action, GameObject owner)
    {
        var fsm = (owner.GetComponent<PlayMakerFSM>() ?? owner.AddComponent<PlayMakerFSM>()).Fsm;
        action.Init(new FsmState(fsm, "State", new[] { action }));
        action.OnEnter();
    }

    [Fact]
    public void ASpellLearnedByTheAddSpellActionIsEquippedRaisesMaxManaLevelsUpOnADuplicateAndIsUnequippedThenForgotten()
    {
        var contexts = NewGame(heroMana: 10);
        var systems = new GameStateSystems(contexts);
        systems.Initialize();
        var state = contexts.gameState;
        var fireball = ScriptableObject.CreateInstance<SpellData>();
        fireball.maxManaIncrease = 5;

        // A scripted reward: learn the spell and put it in the dog's first slot.
        Enter(new GameStateAddSpell { spellDataObject = new FsmObject { Value = fireball }, autoEquip = new FsmBool { Value = true }, character = Owner.Dog, level = new FsmInt { Value = 1 } },
            new GameObject("Reward"));

        SpellAttained learned = Assert.Single(state.spellsAttainedList.value);
        Assert.Same(fireball, learned.data);
        Assert.Equal(1, learned.level);
        Assert.Same(learned, state.equippedSpells.dogSpells[0]);
        Assert.Null(state.equippedSpells.catSpells[0]);
        var dog = contexts.game.GetEntityWithPlayerId(1);
        Assert.Equal((15, 15), (dog.stats.mana.Value, dog.mana.value));

        // The same spell again (an upgrade) adds its levels to the one owned.
        state.CreateAddSpellCommand(fireball, 2);
        Assert.Equal(3, Assert.Single(state.spellsAttainedList.value).level);

        // The inventory moves it to the cat's last slot and clears the dog's.
        state.CreateUnequipSpellCommand(Owner.Dog, 0);
        state.CreateEquipSpellCommand(fireball, Owner.Cat, 3);
        Assert.Null(state.equippedSpells.dogSpells[0]);
        Assert.Same(learned, state.equippedSpells.catSpells[3]);
        Assert.Equal(Owner.Cat, state.GetSpellOwner(learned));

        // Removing all its levels forgets it and empties the slot it held.
        state.CreateRemoveSpellCommand(fireball, 3);
        Assert.Empty(state.spellsAttainedList.value);
        Assert.Null(state.equippedSpells.catSpells[3]);

        systems.TearDown();
    }

    // A hero's view as its prefab has it: the unit view with its humanoid model, every part a
    // sprite renderer.
    static UnitSkin_Humanoid HeroView(GameEntity hero)
    {
        var view = new GameObject("Hero").AddComponent<UnitViewController>();
        var model = new GameObject("Model").AddComponent<Unit>();
        var skin = model.gameObject.AddComponent<UnitSkin_Humanoid>();
        foreach (var field in typeof(UnitSkin_Humanoid).GetFields())
        {
            if (field.FieldType == typeof(SpriteRenderer))
            {
                field.SetValue(skin, new GameObject(field.Name).AddComponent<SpriteRenderer>());
            }
        }
        model.skin = skin;
        typeof(UnitViewController).GetProperty("model").SetValue(view, model);
        hero.AddUnitViewController(view);
        return skin;
    }

    [Fact]
    public void AHelmetFromARewardRaisesTheStatsAndDressesTheHeroWhoWearsItAndMovesToTheOtherHero()
    {
        var contexts = NewGame(heroMana: 10);
        var config = contexts.config.gameConfig.value;
        config.spellEquipTester = new GameConfigData.SpellEquipmentTester
        {
            catNakedSkin = ScriptableObject.CreateInstance<UnitSkinData_Humanoid>(),
            dogNakedSkin = ScriptableObject.CreateInstance<UnitSkinData_Humanoid>()
        };
        var systems = new GameStateSystems(contexts);
        systems.Initialize();
        var state = contexts.gameState;
        var cat = contexts.game.GetEntityWithPlayerId(0);
        var dog = contexts.game.GetEntityWithPlayerId(1);
        var catSkin = HeroView(cat);
        var dogSkin = HeroView(dog);
        var helmet = ScriptableObject.CreateInstance<EquipmentItemData>();
        helmet.partType = EquipmentPartType.Head;
        helmet.health = 20;
        helmet.defence = 5;
        helmet.skinData = ScriptableObject.CreateInstance<EquipmentSkinData>();
        helmet.skinData.headgearFront = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

        Enter(new GameStateAddItem { itemDataObject = new FsmObject { Value = helmet }, level = new FsmInt { Value = 1 } }, new GameObject("Chest"));
        Equipment owned = Assert.Single(state.equipmentList.value);

        // The inventory puts it on the cat: its stats rise and its head shows the helmet.
        state.CreateEquipItemCommand(helmet, Owner.Cat, EquipmentPartType.Head);
        Assert.Equal(Owner.Cat, state.GetEquipmentOwner(owned));
        Assert.Equal((120, 5, 100), (cat.stats.health.Value, cat.stats.defence.Value, cat.health.value));
        Assert.Same(helmet.skinData.headgearFront, catSkin.headgearFront.sprite);

        // The dog takes it: it comes off the cat, with its stats.
        state.CreateEquipItemCommand(helmet, Owner.Dog, EquipmentPartType.Head);
        Assert.Equal(Owner.Dog, state.GetEquipmentOwner(owned));
        Assert.Equal((100, 0), (cat.stats.health.Value, cat.stats.defence.Value));
        Assert.Equal((120, 5), (dog.stats.health.Value, dog.stats.defence.Value));
        Assert.Null(catSkin.headgearFront.sprite);
        Assert.Same(helmet.skinData.headgearFront, dogSkin.headgearFront.sprite);

        state.CreateUnequipItemCommand(Owner.Dog, EquipmentPartType.Head);
        Assert.Equal(Owner.None, state.GetEquipmentOwner(owned));
        Assert.Equal((100, 0), (dog.stats.health.Value, dog.stats.defence.Value));
        systems.TearDown();
    }
}
