using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class CameraSystemsTests
{
    [Fact]
    public void TheCameraTakesThePresetCentresOnTheWokenHeroAndFollowsItButNotTheCompanion()
    {
        using var game = new GameFixture();
        CameraPreset preset = game.Config.cameraPresets.Console;
        preset.rotation = new Vector3(-20f, 0f, 0f);
        preset.fieldOfView = 30;
        preset.offset = new Vector2(0f, 2f);
        game.Start();
        ProCamera2D rig = ProCamera2D.Instance;
        Transform camera = rig.GameCamera.transform;
        Assert.Equal(30f, rig.GameCamera.fieldOfView);
        Assert.Equal(340f, camera.localEulerAngles.x, 3);
        Assert.True(rig.enabled && rig.FollowHorizontal && rig.FollowVertical);
        // Panned down to its end depth, above the cat by the preset's offset.
        Assert.Equal(new Vector3(35f, 37f, -3.5f), camera.position);

        // The cat walks right: the follow point goes with it; the companion left behind pulls nothing.
        GameFixture.Move(Vector2.right, 60);
        Assert.Equal(GameFixture.Cat.view.transform.position, rig.TargetsMidPoint);
        Assert.Equal(game.DogSpawn, GameFixture.Dog.view.transform.position);
        Assert.Empty(BootFixture.Exceptions);
    }
}
