/*
 * Checks that resting at a checkpoint writes slot one with the checkpoint's spawn points and the
 * running game's state. A key given as the first quest starts is stored as a game-state change
 * rather than an obtained key, and the earlier file is kept as a .bak. The checkpoint is built in
 * a SceneObjects callback, entered by sending OnTriggerEnter2D with the cat's hitbox, and used
 * with Submit.
 */
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using Gardaro.Framework.FileSystem;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class SavedGameTests
{
    [Fact]
    public void RestingAtACheckpointSavesTheGameWithItsSpawnPointsAndTheQuestsKeyOnlyAsAChangeAndKeepsTheNewGamesSaveAsTheBackup()
    {
        using var game = new GameFixture();
        var key = BootFixture.Asset<KeyID>("Key_Tower");
        key.Guid = key.name;
        KeyDatabase.Instance.entries.Add(key);
        // The first quest gives a key as it starts: a change that a reset of the quest takes back.
        game.FirstQuestStartsWith(new GameStateAddKey { keyIDObject = new FsmObject { Value = key } });
        CheckpointTrigger checkpoint = null;
        game.SceneObjects.Add(scene =>
        {
            var go = BootFixture.Child(scene, "Checkpoint");
            go.transform.position = new Vector3(40f, 35f, 0f);
            go.AddComponent<CircleCollider2D>();
            checkpoint = go.AddComponent<CheckpointTrigger>();
            checkpoint.p1SpawnPoint = BootFixture.Child(go, "P1").transform;
            // P1 sits one unit below the checkpoint and P2 one unit right of P1; the save records
            // these, not where the cat stands.
            checkpoint.p1SpawnPoint.position = new Vector3(40f, 34f, 0f);
            checkpoint.p2SpawnPoint = BootFixture.Child(go, "P2").transform;
            checkpoint.p2SpawnPoint.position = new Vector3(41f, 34f, 0f);
        });
        game.Start();

        // The cat walks into the checkpoint and interacts.
        EngineLoop.Send(checkpoint.gameObject, "OnTriggerEnter2D", GameFixture.Cat.unitViewController.value.hitbox);
        GameFixture.Press(PlayerAction.Submit);

        var onDisk = SavedGame.Load(Constants.Paths.SavedGame1);
        Assert.Equal((new Vector3(40f, 34f, 0f), new Vector3(41f, 34f, 0f), true), (onDisk.p1position, onDisk.p2position, onDisk.isSaveStone));
        Assert.Equal(SavedGame.Version, onDisk.metadata.version);
        Assert.Equal(SystemInfo.deviceName, onDisk.metadata.deviceName);
        Assert.Equal(Contexts.sharedInstance.framework.savedSettings.value.installGUID, onDisk.metadata.installGuid);
        Assert.Same(game.FirstQuest, onDisk.currentQuest);
        Assert.Equal("Start", Assert.Single(onDisk.questsInProgress).state);
        Assert.Equal((3, 4), (onDisk.catEquipment.Count, onDisk.dogSpells.Count));
        Assert.True(Contexts.sharedInstance.gameState.PlayerHasKey(key));
        // The key is held, yet keysObtained is empty: the save keeps it only as the single
        // GameStateAddKeyChange below.
        Assert.Empty(onDisk.keysObtained);
        Assert.IsType<GameStateAddKeyChange>(Assert.Single(onDisk.gameStateChanges));
        // The replaced file stays as the backup: the new game's save, at the overworld's spawn points.
        var fileSystem = new StandaloneFileSystem(new CQ2Serializer());
        fileSystem.Initialize(Constants.Paths.BasePath);
        // The backup is read directly through a file system with the game's serializer; its player
        // one position is the cat spawn, not (40,34,0).
        Assert.Equal(game.CatSpawn, fileSystem.Deserialize<SavedGame>(Constants.Paths.SavedGame1 + ".bak").p1position);
        Assert.Empty(BootFixture.Exceptions);
    }
}
