/*
 * Two tests boot a game with a quest objective placed 20 units right of the cat's spawn and check
 * that a target tracker follows it. The first makes a den-trigger objective the saved current
 * quest, checks its tracker sits at the screen's right edge with the arrow pointing right and
 * fully visible, then sends a slime into the den and expects the tracker deactivated. The second
 * starts the first quest with a kill objective bound to a spawner and expects exactly one tracker
 * on that spawner.
 */
using System.Linq;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class TargetTrackerTests
{
    [Fact]
    public void AQuestObjectiveOffScreenIsTrackedOnTheScreenEdgeUntilItIsCleared()
    {
        using var game = new GameFixture();
        // The saved game's current quest: a monster must reach a den off the screen's right.
        var quest = BootFixture.Asset<QuestID>("DenQuest");
        quest.Guid = quest.name;
        game.Quests.entries.Add(quest);
        UnitData slime = game.Data("Slime", 30);
        GameTrigger den = null;
        game.SceneObjects.Add(scene =>
        {
            GameObject denObject = BootFixture.Child(scene, "Den");
            denObject.transform.position = game.CatSpawn + new Vector3(20f, 0f, 0f);
            denObject.AddComponent<CircleCollider2D>();
            den = denObject.AddComponent<GameTrigger>();
            game.Quest(quest, ("Start", new FsmStateAction[] { new ObjectiveMonsterTrigger { trigger = den, unitData = slime } }));
        });
        game.SavedProgress(save => save.currentQuest = quest);
        game.Start();
        GameFixture.Frames(2);

        // Single throws unless exactly one tracker targets the den, so a duplicate tracker also
        // fails here.
        TargetTrackerViewController tracker = Object.FindObjectsOfType<TargetTrackerViewController>().Single(t => BootFixture.Get<Transform>(t, "target") == den.transform);
        Camera canvasCamera = Contexts.sharedInstance.gUI.gUIBase.value.mainCanvas.worldCamera;
        // The expected spot is 100 pixels in from the right edge, mapped through the canvas
        // camera; only x is compared, to 3 decimals.
        Vector3 edge = canvasCamera.ScreenToWorldPoint(new Vector3(Screen.width - 100f, 0f, 0f));
        Assert.Equal(edge.x, tracker.transform.position.x, 3);
        // Turning Vector3.right by the arrow keeps x at 1 only when the arrow points straight
        // right, toward the den.
        Assert.Equal(1f, (BootFixture.Get<Transform>(tracker, "arrow").localRotation * Vector3.right).x, 3);
        Assert.Equal(1f, BootFixture.Get<CanvasGroup>(tracker, "canvasGroup").alpha);

        // A slime reaches the den: the objective is cleared and its tracker goes back to the pool.
        GameEntity monster = game.Spawn(slime, game.CatSpawn + new Vector3(1f, 1f, 0f)).Single();
        EngineLoop.Send(den.gameObject, "OnTriggerEnter2D", (Collider2D)monster.unitViewController.value.hitbox);
        BootFixture.Frame();
        Assert.False(tracker.gameObject.activeSelf);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void AQuestObjectiveToKillASpawnersMonstersTracksTheSpawner()
    {
        using var game = new GameFixture();
        UnitData slime = game.Data("Slime", 30);
        // With two slimes spawned, no respawn and none killed, a count of 2 keeps the objective
        // open.
        var kill = new ObjectiveKillMonsters { unitSpawner = new FsmObject(), count = 2, counted = 0 };
        UnitSpawner spawner = null;
        game.SceneObjects.Add(scene =>
        {
            GameObject spawnerObject = BootFixture.Child(scene, "SlimeSpawner");
            spawnerObject.transform.position = game.CatSpawn + new Vector3(20f, 0f, 0f);
            spawner = spawnerObject.AddComponent<UnitSpawner>();
            (spawner.unit, spawner.count, spawner.respawn) = (slime, 2, false);
            // Set inside the scene callback because the spawner exists only once the scene is
            // built.
            kill.unitSpawner.Value = spawner;
        });
        game.FirstQuestStartsWith(kill);
        game.Start();
        GameFixture.Frames(2);

        Assert.Single(Object.FindObjectsOfType<TargetTrackerViewController>(), t => BootFixture.Get<Transform>(t, "target") == spawner.transform);
        Assert.Empty(BootFixture.Exceptions);
    }
}
