/*
 * Exercises scene triggers end to end: a save stone that sets the checkpoint, saves and starts a
 * catnap; a locked chest opened by a quest key; a portal pair into a cave and back; and a trial
 * arena whose PlayMaker machine spawns waves. Each test builds its trigger objects in a
 * SceneObjects callback that has run by the time Start returns. It then drives the cat with Touch
 * and Submit presses and reads the results from the gameState context and the saved game.
 */
using System.Linq;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class TriggerInteractTests
{
    [Fact]
    public void InteractingAtASaveStoneSetsTheCheckpointSavesAndTheCatnapHealsBothHeroesAndTheMonsters()
    {
        using var game = new GameFixture();
        CheckpointTrigger stone = null;
        // The stone and its spawn points exist only after this callback has run during Start, so
        // stone is used only after that.
        game.SceneObjects.Add(scene =>
        {
            stone = game.Trigger<CheckpointTrigger>("SaveStone", game.CatSpawn + Vector3.right);
            stone.p1SpawnPoint = BootFixture.Child(stone.gameObject, "P1").transform;
            // The two spawn positions differ, so the checkpoint asserts can tell p1 from p2.
            stone.p1SpawnPoint.position = new Vector3(37f, 34f, 0f);
            stone.p2SpawnPoint = BootFixture.Child(stone.gameObject, "P2").transform;
            stone.p2SpawnPoint.position = new Vector3(36f, 34f, 0f);
        });
        game.Start();
        GameEntity cat = GameFixture.Cat, dog = GameFixture.Dog;
        // A monster and the cat trade blows.
        GameEntity monster = game.Spawn(game.Data("Slime", 30, 8), game.CatSpawn + new Vector3(0.8f, 0f, 0f))[0];
        GameFixture.CatSwings(1);
        GameFixture.MonsterAttack(monster);
        GameFixture.Frames(2);
        // The cat's 50 loses the slime's 8 and the slime's 30 loses the cat's 5, which gives 42
        // and 25.
        Assert.Equal((42, 25), (cat.health.value, monster.health.value));

        // The dog walking in alone does nothing in single-player; the cat's press at the stone does.
        GameFixture.Touch(stone, dog);
        // A null trigger entity shows that no interaction was started for the stone.
        Assert.Null(Contexts.sharedInstance.game.GetEntityWithTrigger(stone));
        GameFixture.Touch(stone, cat);
        GameFixture.Press(PlayerAction.Submit);

        var state = Contexts.sharedInstance.gameState;
        // The checkpoint records the two spawn points' positions, not the stone's own place, and
        // it is flagged as a save stone.
        Assert.Equal((new Vector3(37f, 34f, 0f), new Vector3(36f, 34f, 0f), true), (state.checkpoint.p1position, state.checkpoint.p2position, state.checkpoint.isSaveStone));
        // The saved game holds the same p1 position and flag, so the same press also wrote a save.
        Assert.Equal((new Vector3(37f, 34f, 0f), true), (state.savedGame.value.p1position, state.savedGame.value.isSaveStone));
        // Both lie down; once both die clips have played to their end, both heal in full and wake.
        GameFixture.Enter<UnitDieAnimatorStateBehaviour>(cat, "Die");
        GameFixture.PlayToEnd<UnitDieAnimatorStateBehaviour>(cat);
        GameFixture.Frames(2);
        // After only the cat's die clip has ended, both heroes already hold a catnap command, and
        // the heal waits for the dog's clip as well.
        Assert.True(cat.hasCatnapCommand && dog.hasCatnapCommand);
        GameFixture.Enter<UnitDieAnimatorStateBehaviour>(dog, "Die");
        GameFixture.PlayToEnd<UnitDieAnimatorStateBehaviour>(dog);
        GameFixture.Frames(2);
        Assert.False(cat.hasCatnapCommand || dog.hasCatnapCommand);
        // 50 is each hero's full health (the cat had 42), and 30 is the slime's full health (it
        // had 25).
        Assert.Equal((50, 50, 30), (cat.health.value, dog.health.value, monster.health.value));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void ALockedChestOpensOnceTheQuestGivesItsKeyShowsItsItemAndIsSavedCollectedWithoutTheQuestsKey()
    {
        using var game = new GameFixture();
        var key = BootFixture.Asset<KeyID>("CaveKey");
        // Both IDs go into the databases that Resources.Load returns, before Start builds the
        // game.
        Resources.Load<KeyDatabase>("KeyDatabase").entries.Add(key);
        var chestID = BootFixture.Asset<TriggerID>("Chest_Cave1");
        Resources.Load<TriggerDatabase>("TriggerDatabase").entries.Add(chestID);
        var sword = BootFixture.Asset<EquipmentItemData>("Sword");
        sword.attack = 3;
        ChestTrigger chest = null;
        GameTrigger keyStone = null;
        game.SceneObjects.Add(scene =>
        {
            // A purple chest holding a sword and 30 gold, behind the key that the first quest gives at its stone.
            chest = game.Trigger<ChestTrigger>("Chest", game.CatSpawn + Vector3.right);
            (chest.triggerID, chest.requiredKey) = (chestID, key);
            // The chest type, skin, items and gold are written by field name through
            // BootFixture.Set.
            BootFixture.Set(chest, "chestType", ChestTrigger.ChestType.Purple);
            BootFixture.Set(chest, "purpleChestSkin", ScriptableObject.CreateInstance<ChestSkinData>());
            BootFixture.Set(chest, "items", new[] { new LootTableItem { item = sword } });
            BootFixture.Set(chest, "goldAmount", 30);
            // 30 gold split over 3 orbs gives the 10, 10, 10 that is checked after the open
            // events.
            BootFixture.Set(chest, "numberOfGoldOrbs", 3);
            keyStone = game.Trigger<GameTrigger>("KeyStone", game.CatSpawn + Vector3.left);
            // The first quest's machine waits in Seek until the key stone is entered, and then its
            // Key state adds the key to the game state.
            GameFixture.Graph(game.FirstQuestMachine,
                GameFixture.State("Seek", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = keyStone, triggerEntered = FsmEvent.GetFsmEvent("FOUND") } }, "FOUND>Key"),
                GameFixture.State("Key", new FsmStateAction[] { new GameStateAddKey { keyIDObject = new FsmObject { Value = key } } }));
        });
        game.Start();
        var state = Contexts.sharedInstance.gameState;
        var view = Object.FindObjectOfType<ChestViewController>();
        Assert.Equal(game.CatSpawn + Vector3.right, view.position);

        // Without the key, the cat's press at the chest does nothing.
        GameFixture.Touch(chest, GameFixture.Cat);
        GameFixture.Press(PlayerAction.Submit);
        // The chest entity is looked up in the game state by its ID, and isObtained stays false
        // while the key is missing.
        Assert.False(state.GetEntityWithChestID(chestID).isObtained);

        // The cat finds the quest's key stone; the same press now opens the chest.
        GameFixture.Touch(keyStone, GameFixture.Cat);
        GameFixture.Press(PlayerAction.Submit);
        Assert.True(state.GetEntityWithChestID(chestID).isObtained);
        Assert.Same(sword, Assert.Single(state.equipmentList.value).itemData);
        Assert.Contains(chestID, state.savedGame.value.chestsCollected);
        // A save in mid-quest leaves out what the quest gave.
        Assert.DoesNotContain(key, state.savedGame.value.keysObtained);
        // The live state still holds the key even though the saved game leaves it out.
        Assert.True(state.PlayerHasKey(key));

        // The open clip spills the orbs and shows the sword; a press closes its panel and the
        // camera gives control back.
        EngineLoop.Send(view.gameObject, "AnimationEvent_OnChestOpened");
        EngineLoop.Send(view.gameObject, "AnimationEvent_OnShowItemReward");
        BootFixture.Frame();
        Assert.Equal(new[] { 10, 10, 10 }, Object.FindObjectsOfType<Collectible>().Select(orb => orb.amount));
        Assert.Equal(InputState.UI, Contexts.sharedInstance.input.inputState.value);
        // Sixty frames pass on each side of the press, for the panel to show and then for control
        // to come back.
        GameFixture.Frames(60);
        GameFixture.Press(PlayerAction.Select);
        GameFixture.Frames(60);
        Assert.Equal((InputState.World, PauseFlags.None), (Contexts.sharedInstance.input.inputState.value, state.pause.flags));
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AnEntryPortalPushesItsCaveWhoseOnlyChestClearsItAndWhoseExitPortalPopsBackToTheEntrance()
    {
        using var game = new GameFixture();
        var overworldDoor = BootFixture.Asset<PortalID>("OverworldDoor");
        var caveDoor = BootFixture.Asset<PortalID>("CaveDoor");
        // Both portal IDs are registered before Start, in the same way as the chest's ID.
        Resources.Load<PortalIDDatabase>("PortalIDDatabase").entries.AddRange(new[] { overworldDoor, caveDoor });
        var chestID = BootFixture.Asset<TriggerID>("Chest_Cave1");
        Resources.Load<TriggerDatabase>("TriggerDatabase").entries.Add(chestID);
        PortalTrigger exit = null, entrance = null;
        ChestTrigger chest = null;
        // The cave is a dungeon scene built in this callback, and its exit is set to lead back
        // through the entry portal.
        SceneData cave = game.Dungeon("Cave_01", root =>
        {
            exit = game.Portal("Exit", new Vector3(5f, 5f, 0f), caveDoor, root);
            (exit.isExitPortal, exit.useEntryPortalForExit) = (true, true);
            chest = game.Trigger<ChestTrigger>("Chest", new Vector3(8f, 5f, 0f), root);
            chest.triggerID = chestID;
            BootFixture.Set(chest, "chestboxChestSkin", ScriptableObject.CreateInstance<ChestSkinData>());
        });
        game.SceneObjects.Add(scene =>
        {
            entrance = game.Portal("CaveEntrance", game.CatSpawn + Vector3.right, overworldDoor);
            (entrance.destinationPortalID, entrance.destinationScene) = (caveDoor, cave);
        });
        game.Start();
        var state = Contexts.sharedInstance.gameState;
        GameEntity cat = GameFixture.Cat;

        GameFixture.Touch(entrance, cat);
        GameFixture.Press(PlayerAction.Submit);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Cave_01")));
        Assert.False(game.Scene.activeSelf);
        // The cat lands at (5, 4), one unit below the exit portal at (5, 5), which carries the
        // cave door ID the entrance points to.
        Assert.Equal(new Vector3(5f, 4f, 0f), cat.position.value);
        // One pass marks both portals as obtained, and the save lists them in order: overworld
        // door first, then cave door.
        Assert.True(state.GetEntityWithPortalID(overworldDoor).isObtained && state.GetEntityWithPortalID(caveDoor).isObtained);
        Assert.Equal(new[] { overworldDoor, caveDoor }, state.savedGame.value.portalsUsed);

        // Landing on the exit sets nothing off. The cave's one chest, opened to its clip's end,
        // clears the cave.
        GameFixture.Touch(exit, cat);
        Assert.Null(Contexts.sharedInstance.game.GetEntityWithTrigger(exit));
        GameFixture.Touch(chest, cat);
        GameFixture.Press(PlayerAction.Submit);
        // The clear is counted on the open clip's end event, which is sent here by hand.
        EngineLoop.Send(Object.FindObjectOfType<ChestViewController>().gameObject, "AnimationEvent_OnChestOpenAnimEnd");
        Assert.Equal(1, state.dungeonsCleared.value);

        // Walking into the exit again leads back to the entrance.
        GameFixture.Touch(exit, cat);
        GameFixture.Press(PlayerAction.Submit);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("MainOverworld")));
        Assert.True(game.Scene.activeSelf);
        // The cat reappears at the entrance's p1 spawn point, not at the entrance's own position.
        Assert.Equal(entrance.p1SpawnPoint.position, cat.position.value);
        // Both portal marks are cleared from the game state on the way back.
        Assert.False(state.hasEntryPortal || state.hasExitPortal);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AnUnlockedTrialSpawnsItsWavesOneAfterTheOtherAsEachIsCleared()
    {
        using var game = new GameFixture();
        var key = BootFixture.Asset<KeyID>("TrialKey");
        Resources.Load<KeyDatabase>("KeyDatabase").entries.Add(key);
        // The saved progress already holds the key, so the trial counts as unlocked from the
        // start.
        game.SavedProgress(save => save.keysObtained.Add(key));
        // There is one spawner per wave, kept so that Monsters can tell which wave a slime came
        // from.
        var waves = new UnitSpawner[2];
        PlayMakerFSM machine = null;
        GameTrigger arena = null;
        game.SceneObjects.Add(scene =>
        {
            // The arena: its trigger, two waves of quest spawners beside it, and its machine with
            // the variables the trial's actions read.
            arena = game.Trigger<GameTrigger>("Arena", game.CatSpawn + Vector3.left);
            var trial = arena.gameObject.AddComponent<TrialController>();
            var waveObjects = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                waveObjects[i] = BootFixture.Child(arena.gameObject, "Wave" + (i + 1));
                waves[i] = BootFixture.Child(waveObjects[i], "Spawner").AddComponent<UnitSpawner>();
                waves[i].transform.position = game.CatSpawn + new Vector3(0.8f, 0f, 0f);
                (waves[i].unit, waves[i].level, waves[i].count, waves[i].isQuestSpawner) = (game.Data("Slime" + i, 3, 2), 1, 2 - i, true);
            }
            BootFixture.Set(trial, "waveObjects", waveObjects);
            machine = arena.GetComponent<PlayMakerFSM>();
            // The same CurrentWave FsmInt is added to the machine's variables and given to Wave1's
            // action, while Wave2 gets a plain 2.
            var currentWave = new FsmInt { Name = "CurrentWave" };
            BootFixture.Get<System.Collections.Generic.List<NamedVariable>>(machine.Fsm.Variables, "variables").AddRange(new NamedVariable[]
                { currentWave, new FsmInt { Name = "NumberOfWaves" }, new FsmObject { Name = "RewardChestKeyID" } });
            // Idle waits for ARRIVED, and Check branches on the key. Each wave state finishes once
            // its wave is cleared, then End follows.
            GameFixture.Graph(machine,
                GameFixture.State("Idle", new FsmStateAction[] { new TriggerEnteredTrigger { trigger = arena, triggerEntered = FsmEvent.GetFsmEvent("ARRIVED") } }, "ARRIVED>Check"),
                GameFixture.State("Check", new FsmStateAction[] { new TrialIsTrialUnlocked { keyID = new FsmObject { Value = key }, yesEvent = FsmEvent.GetFsmEvent("YES"), noEvent = FsmEvent.GetFsmEvent("NO") } }, "YES>Start", "NO>Idle"),
                GameFixture.State("Start", new FsmStateAction[] { new TrialStartTrial() }, "FINISHED>Wave1"),
                GameFixture.State("Wave1", new FsmStateAction[] { new TrialClearWave { currentWave = currentWave, optional = false } }, "FINISHED>Wave2"),
                GameFixture.State("Wave2", new FsmStateAction[] { new TrialClearWave { currentWave = 2, optional = false } }, "FINISHED>End"),
                GameFixture.State("End", new FsmStateAction[] { new TrialEndTrial() }));
        });
        game.Start();
        var gameContext = Contexts.sharedInstance.game;
        // A wave's monsters are the entities whose spawner reference links back to that wave's
        // spawner, leaving out destroyed ones.
        GameEntity[] Monsters(int wave) => gameContext.GetEntities(GameMatcher.SpawnerRef).Where(m => m.spawnerRef.value.spawner.link == waves[wave] && !m.isDestroyed).ToArray();
        Assert.Empty(Monsters(0));

        // The cat steps into the arena: the trial counts its waves and the first one's two slimes come.
        GameFixture.Touch(arena, GameFixture.Cat);
        GameFixture.Press(PlayerAction.Submit);
        // RunUntil is capped at 30 and its result is not asserted, so the checks that follow are
        // what fail if the slimes never came.
        BootFixture.RunUntil(() => Monsters(0).Length == 2 && Monsters(0).All(m => m.isActive), 30);
        Assert.Equal("Wave1", machine.Fsm.ActiveState.Name);
        // NumberOfWaves is written by the trial and reads 2, one for each wave object.
        Assert.Equal(2, machine.Fsm.Variables.FindFsmInt("NumberOfWaves").Value);
        Assert.Empty(Monsters(1));

        // One swing fells both; the second wave's slime comes, and felling it ends the trial.
        GameFixture.CatSwings(1);
        BootFixture.RunUntil(() => Monsters(1).Length == 1 && Monsters(1)[0].isActive, 30);
        Assert.Equal("Wave2", machine.Fsm.ActiveState.Name);
        // The felled first wave no longer shows, because destroyed entities are filtered out.
        Assert.Empty(Monsters(0));
        GameFixture.CatSwings(1);
        BootFixture.RunUntil(() => machine.Fsm.ActiveState.Name == "End", 30);
        Assert.Equal("End", machine.Fsm.ActiveState.Name);
        Assert.Empty(Monsters(1));
        Assert.Empty(BootFixture.Exceptions);
    }
}
