using UnityEngine;
using Xunit;

public class MovementTests
{
    [Fact]
    public void TheStickMovesTheHeroAtItsSpeedThenItStopsWhereLetGo()
    {
        using var game = new GameFixture();
        game.CatData.moveSpeed = 3f;
        game.Start();
        GameEntity cat = GameFixture.Cat;

        // Half a tilt up and right for half a second: full speed on the diagonal, 15 a second of
        // acceleration reaching 3 after 0.2 seconds (0.3 units), then 0.3 seconds at 3.
        GameFixture.Move(new Vector2(0.5f, 0.5f), 30);
        Assert.Equal(3f, cat.moveSpeed.value);
        Assert.Equal(Vector2.one.normalized, cat.facing.value);
        Vector3 moved = cat.view.transform.position - game.CatSpawn;
        Assert.Equal(1.2f, moved.magnitude, 1);
        Assert.Equal(moved.x, moved.y, 4);

        // Let go: 100 a second of deceleration stops it within two frames, and it stays there.
        GameFixture.Frames(2);
        Vector3 stopped = cat.view.transform.position;
        GameFixture.Frames(10);
        Assert.Equal(0f, cat.moveSpeed.value);
        Assert.Equal(stopped, cat.view.transform.position);
        Assert.Equal(stopped, cat.position.value);
        Assert.Empty(BootFixture.Exceptions);
    }
}
