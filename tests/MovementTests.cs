using CatQuest.Data;
using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void AMovingUnitSpeedsUpToItsMoveSpeedAndItsBodyFollowsTheDirectionOnEachFixedStep()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.config.SetGameConfig(ScriptableObject.CreateInstance<GameConfigData>());
        var time = new UnityTimeService();
        contexts.framework.SetTimeService(time);

        // A unit with its stats from its data (CreateNPC), then what the spawn and the pooled view
        // add: speed, direction, flags and the body.
        var data = ScriptableObject.CreateInstance<UnitData>();
        data.moveSpeed = 3f;
        var unit = contexts.game.CreateNPC(data, Vector3.zero, Vector2.down);
        unit.AddMoveSpeed(0f);
        unit.AddMoveDirection(Vector2.zero);
        unit.AddUnitFlags(UnitFlags.None);
        var view = new GameObject("Unit");
        var body = view.AddComponent<Rigidbody2D>();
        unit.AddRigidbody2D(body);

        var moveSpeed = new UpdateMoveSpeedSystem(contexts);
        var physics = new FixedUpdateSystems(contexts);
        physics.Initialize();
        System.Action frame = () =>
        {
            EngineLoop.Frame(0.02f);
            time.Execute();
            moveSpeed.Execute();
            physics.Execute();
        };

        // The stick is held to the right (ProcessConsoleInputSystem): 15 a second of
        // acceleration reaches the unit's speed of 3 in 0.2 seconds, and no more.
        unit.ReplaceMoveDirection(Vector2.right);
        unit.isMoving = true;
        frame();
        Assert.Equal(0.3f, unit.moveSpeed.value, 4);
        Assert.Equal(0.3f * 0.02f, body.position.x, 4);
        for (int i = 0; i < 20; i++) frame();
        Assert.Equal(3f, unit.moveSpeed.value, 4);
        float x = body.position.x;
        frame();
        Assert.Equal(x + 3f * 0.02f, body.position.x, 4);
        Assert.Equal(0f, body.position.y, 4);

        // Released: 100 a second of deceleration stops it in two frames, and it stays put.
        unit.isMoving = false;
        frame();
        Assert.Equal(1f, unit.moveSpeed.value, 4);
        frame();
        Assert.Equal(0f, unit.moveSpeed.value);
        x = body.position.x;
        frame();
        Assert.Equal(x, body.position.x);

        // A unit held by a swap or a cutscene (CannotMoveOnItsOwn) is not moved, whatever its speed.
        unit.isMoving = true;
        for (int i = 0; i < 20; i++) frame();
        unit.ReplaceUnitFlags(UnitFlags.CannotMoveOnItsOwn);
        x = body.position.x;
        frame();
        Assert.Equal(x, body.position.x);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void WaterWalkLetsThePlayerMoverCrossTheOverworldBoundaryWhileHeld()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.gameState.SetRoyalArtsFlags(RoyalArtsFlags.None);
        var waterWalk = new WaterWalkSystem(contexts);

        contexts.gameState.ReplaceRoyalArtsFlags(RoyalArtsFlags.WaterWalk);
        waterWalk.Execute();
        Assert.True(Physics2D.GetIgnoreLayerCollision(Constants.Layer.PlayerMover, Constants.Layer.OverworldBoundary));

        contexts.gameState.ReplaceRoyalArtsFlags(RoyalArtsFlags.None);
        waterWalk.Execute();
        Assert.False(Physics2D.GetIgnoreLayerCollision(Constants.Layer.PlayerMover, Constants.Layer.OverworldBoundary));
    }
}
