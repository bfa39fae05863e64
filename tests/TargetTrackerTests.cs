using System.Collections.Generic;
using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TargetTrackerTests
{
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Camera OrthographicCamera(GameObject go, Vector3 position)
    {
        go.transform.position = position;
        var camera = go.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        return camera;
    }

    [Fact]
    public void AnObjectiveTrackerFromThePoolFollowsItsTargetOnTheScreenEdgeUntilUntracked()
    {
        EngineLoop.Reset();
        var contexts = new Contexts();
        Contexts.sharedInstance = contexts;

        Camera gameCamera = OrthographicCamera(new GameObject("Rig"), new Vector3(0f, 0f, -10f));
        gameCamera.gameObject.AddComponent<ProCamera2D>();
        Camera canvasCamera = OrthographicCamera(new GameObject("GUICamera"), new Vector3(100f, 0f, -10f));

        var guiObject = new GameObject("GUI");
        guiObject.SetActive(false);
        var gui = guiObject.AddComponent<GUIBase>();
        gui.mainCanvas = new GameObject("Canvas").AddComponent<Canvas>();
        gui.mainCanvas.worldCamera = canvasCamera;
        gui.questArrowAnchor = new GameObject("QuestArrows").transform;
        gui.SetTrackersVisible(true);
        contexts.gUI.SetGUIBase(gui);

        // The tracker prefab as the editor would make it: a canvas group and icon, and an arrow.
        var prefab = new GameObject("Tracker");
        prefab.SetActive(false);
        var prefabTracker = prefab.AddComponent<TargetTrackerViewController>();
        Set(prefabTracker, "canvasGroup", prefab.AddComponent<CanvasGroup>());
        Set(prefabTracker, "icon", prefab.AddComponent<Image>());
        var arrow = new GameObject("Arrow");
        arrow.transform.SetParent(prefab.transform);
        Set(prefabTracker, "arrow", arrow.transform);

        var pool = new GameObject("Pools").AddComponent<UnityGameObjectPoolService>();
        pool.poolDatas = new List<UnityGameObjectPoolService.PoolData>
        {
            new UnityGameObjectPoolService.PoolData { indexByType = true, prefab = prefab, initialSize = 1 }
        };
        pool.Initialize();
        pool.InitializePools();
        contexts.framework.SetGameObjectPoolService(pool);

        var questObject = new GameObject("Quest");
        questObject.SetActive(false);
        var quest = questObject.AddComponent<QuestController>();
        var target = new GameObject("Objective").transform;
        var system = new TargetTrackerUpdateSystem(contexts);
        System.Action frame = () =>
        {
            EngineLoop.Frame();
            system.Execute();
        };

        // Off screen to the right: on the right edge, 100 pixels in, the arrow pointing right.
        target.position = new Vector3(20f, 0f, 0f);
        TargetTrackerViewController tracker = quest.TrackObjective(target);
        frame();
        var canvasGroup = tracker.GetComponent<CanvasGroup>();
        Transform trackerArrow = tracker.transform.Find("Arrow");
        Assert.Equal(1f, canvasGroup.alpha);
        Vector3 expected = canvasCamera.ScreenToWorldPoint(new Vector3(Screen.width - 100f, Screen.height / 2f, 10f));
        Assert.Equal(expected.x, tracker.transform.position.x, 3);
        Assert.Equal(expected.y, tracker.transform.position.y, 3);
        Assert.Equal(1f, (trackerArrow.localRotation * Vector3.right).x, 3);

        // The target moves off the left edge: the tracker follows it there.
        target.position = new Vector3(-20f, 0f, 0f);
        frame();
        expected = canvasCamera.ScreenToWorldPoint(new Vector3(100f, Screen.height / 2f, 10f));
        Assert.Equal(expected.x, tracker.transform.position.x, 3);
        Assert.Equal(-1f, (trackerArrow.localRotation * Vector3.right).x, 3);

        // In view, it marks the target in place, without an arrow.
        target.position = new Vector3(2f, 1f, 0f);
        frame();
        expected = gui.WorldToCanvasPoint(target.position);
        Assert.Equal(expected.x, tracker.transform.position.x, 3);
        Assert.Equal(expected.y, tracker.transform.position.y, 3);
        Assert.False(trackerArrow.gameObject.activeSelf);

        // With trackers hidden for the whole GUI it hides and stays put.
        gui.SetTrackersVisible(false);
        target.position = new Vector3(20f, 0f, 0f);
        frame();
        Assert.Equal(0f, canvasGroup.alpha);
        Assert.Equal(expected.x, tracker.transform.position.x, 3);

        quest.UntrackObjective(target);
        Assert.False(tracker.gameObject.activeSelf);
        Assert.Equal(0, contexts.gUI.GetGroup(GUIMatcher.TargetTracker).count);
    }
}
