using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

/// <summary>The inventory over the paused world, opened and closed with the player's Map and Options buttons.</summary>
public class PauseTests
{
    [Fact]
    public void MapStopsTimeAndZoomsOutToAMapTheStickPansAndOptionsComesBack()
    {
        using var game = new GameFixture();
        game.Start();
        var contexts = Contexts.sharedInstance;
        InventoryViewControllerV2 inventory = contexts.gUI.gUIBase.value.inventoryViewController;
        var service = (PC2DCameraService)contexts.framework.cameraService.value;
        Transform camera = ProCamera2D.Instance.GameCamera.transform;

        GameFixture.Press(PlayerAction.Map);
        Assert.True(inventory.IsShown());
        Assert.Equal(InventoryTabType.Map, inventory.tabType);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(contexts.gameState.HasPauseFlag(PauseFlags.Full));
        // A second press before the inventory takes input is ignored.
        GameFixture.Press(PlayerAction.Map);
        Assert.True(inventory.IsShown());

        // The zoom runs on unscaled time: out to the map's depth and tilt, the follow off.
        GameFixture.Frames(60);
        Assert.Equal(InputState.UI, contexts.input.inputState.value);
        Assert.False(ProCamera2D.Instance.enabled);
        Assert.Equal(new Vector3(35f, 35f + service.zoomedOutOffsetY, service.zoomedOutPositionZ), camera.localPosition);
        Assert.Equal(360f + service.zoomedOutRotationX, camera.localEulerAngles.x, 3);

        // On the map the stick pans the camera, 20 a second; the cat stays put.
        GameFixture.Move(Vector2.right, 30);
        Assert.Equal(45f, camera.position.x, 1);
        Assert.Equal(game.CatSpawn, GameFixture.Cat.view.transform.position);

        GameFixture.Press(PlayerAction.Options);
        Assert.False(inventory.IsShown());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(contexts.gameState.HasPauseFlag(PauseFlags.Full));
        GameFixture.Frames(60);
        Assert.Equal(InputState.World, contexts.input.inputState.value);
        Assert.True(ProCamera2D.Instance.enabled);
        Assert.Equal(service.zoomedInPositionZ, camera.localPosition.z, 3);
        Assert.Empty(BootFixture.Exceptions);
    }
}
