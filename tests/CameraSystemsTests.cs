using System.Reflection;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The camera job as the view systems run it: the preset is applied, players become follow
/// targets, the game mode sets their influence, a GUI zoom command moves the camera out to the map
/// view and back, and a scripted move carries the camera and the world grid with it.
/// </summary>
public class CameraSystemsTests
{
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameEntity Player(Contexts contexts, int id, Vector3 position)
    {
        var view = new GameObject("Player" + id);
        view.transform.position = position;
        var entity = contexts.game.CreateEntity();
        entity.AddPlayerId(id);
        entity.AddPosition(position);
        entity.AddView(view, view.transform);
        entity.isAIPlayer = id == 1;
        entity.AddCameraFollowTarget(view.transform);
        return entity;
    }

    [Fact]
    public void PresetFollowInfluenceAndMapZoomMoveTheRig()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        var inventoryConfig = ScriptableObject.CreateInstance<InventoryConfig>();
        Resources.Register("InventoryConfig", inventoryConfig);

        // The rig of the Bootstrap prefab: the camera, ProCamera2D and its shake, and the service.
        var rig = new GameObject("Camera");
        rig.SetActive(false);
        rig.AddComponent<Camera>();
        rig.AddComponent<ProCamera2D>();
        rig.AddComponent<ProCamera2DShake>();
        var service = rig.AddComponent<PC2DCameraService>();
        service.transitionCanvas = Child(rig, "Transition").AddComponent<CanvasGroup>();
        typeof(PC2DCameraService).GetField("waterMask", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(service, Child(rig, "WaterMask").AddComponent<Image>());
        rig.SetActive(true);
        contexts.framework.SetCameraService(service);

        var preset = ScriptableObject.CreateInstance<CameraPreset>();
        preset.rotation = new Vector3(-20f, 0f, 0f);
        preset.fieldOfView = 30;
        preset.offset = new Vector2(0f, 2f);
        contexts.config.SetCameraPreset(preset);

        var systems = new CameraSystems(contexts);
        systems.Initialize();
        ProCamera2D pc2d = ProCamera2D.Instance;
        Transform camera = pc2d.GameCamera.transform;
        Assert.Equal(30f, pc2d.GameCamera.fieldOfView);
        Assert.Equal(2f, pc2d.OffsetY);
        Assert.True(pc2d.FollowHorizontal && pc2d.FollowVertical);

        // The human player is centred on at once; the companion is tracked without pull.
        GameEntity player = Player(contexts, 0, new Vector3(4f, 6f, 0f));
        GameEntity companion = Player(contexts, 1, new Vector3(10f, 0f, 0f));
        systems.Execute();
        Assert.Equal(new Vector3(4f, 8f, 0f), new Vector3(camera.position.x, camera.position.y, 0f));
        Assert.Equal(4f, pc2d.TargetsMidPoint.x, 3);

        // In two-player mode both pull; back in single player only the player does.
        contexts.gameState.SetGameMode(GameMode.TwoPlayer);
        systems.Execute();
        Assert.InRange(pc2d.TargetsMidPoint.x, 4.1f, 9.9f);
        contexts.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        player.view.gameObject.transform.position = new Vector3(5f, 6f, 0f);
        systems.Execute();
        Assert.Equal(5f, pc2d.TargetsMidPoint.x, 3);

        // The map view: out to the zoomed-out depth, rotated, with ProCamera2D off; then back in.
        contexts.gUI.CreateZoomCommand(CameraZoomCommand.Out);
        systems.Execute();
        EngineLoop.Run(60);
        Assert.False(pc2d.enabled);
        Assert.Equal(service.zoomedOutPositionZ, camera.localPosition.z, 2);
        Assert.Equal(6f + service.zoomedOutOffsetY, camera.localPosition.y, 2);
        contexts.gUI.CreateZoomCommand(CameraZoomCommand.In);
        systems.Execute();
        EngineLoop.Run(2);
        Assert.True(pc2d.enabled);
        Assert.Equal(service.zoomedInPositionZ, camera.localPosition.z, 2);
        Assert.Equal(8f, camera.localPosition.y, 2);
        Assert.Equal(340f, (camera.localEulerAngles.x + 360f) % 360f, 1);
    }

    [Fact]
    public void AScriptedLookAtHalfPausesAndCarriesTheCameraAndTheWorldGridToItsTarget()
    {
        using (var world = new Overworld())
        {
            world.Player(0, new Vector3(35f, 35f, 0f));
            world.Player(1, new Vector3(34f, 35f, 0f));
            var gui = new GameObject("GUI");
            gui.SetActive(false);
            world.contexts.gUI.SetGUIBase(gui.AddComponent<GUIBase>());
            var spawner = new GameObject("Spawner").AddComponent<UnitSpawner>();
            spawner.transform.position = new Vector3(75f, 75f, 0f);
            spawner.unit = world.Data(10);
            spawner.level = 1;
            spawner.count = 1;
            world.Frames(3);
            GameEntity spawnerEntity = world.contexts.game.GetEntityWithSpawner(spawner);
            Assert.False(spawnerEntity.isActive);

            // What a PlayMaker graph runs: look at a far-off target over one second.
            var lookAt = new CQ2.Scripting.PlayMakerActions.CameraLookAt();
            lookAt.Reset();
            lookAt.moveToDuration = 1f;
            lookAt.targetTransform = new HutongGames.PlayMaker.FsmObject { Value = spawner.transform };
            lookAt.OnEnter();
            world.Frame();
            Assert.True(world.contexts.gameState.HasPauseFlag(PauseFlags.MonsterAI));
            Assert.False(ProCamera2D.Instance.enabled);

            world.Frames(70);
            Transform camera = ProCamera2D.Instance.GameCamera.transform;
            Assert.Equal(new Vector3(75f, 75f, -3.5f), camera.position);
            Assert.False(world.contexts.gameState.HasPauseFlag(PauseFlags.MonsterAI));
            // The grid streams around where the camera looks, not around the players.
            Assert.True(spawnerEntity.isActive);
            Assert.Single(world.contexts.game.GetEntities(GameMatcher.Monster));
        }
    }
}
