using System.Collections.Generic;
using Xunit;

public class GameEventTests
{
    sealed class GoldWatcher : IGoldListener
    {
        public readonly List<int> heard = new List<int>();

        public void OnGold(GameStateEntity entity, int value)
        {
            heard.Add(value);
        }
    }

    [Fact]
    public void AGoldChangeReachesItsListenerThroughTheGameEventSystems()
    {
        var contexts = new Contexts();
        var events = new EventSystems(contexts);
        var watcher = new GoldWatcher();

        var goldEntity = contexts.gameState.SetGold(10);
        goldEntity.AddGoldListener(watcher);
        events.Execute();
        Assert.Equal(new[] { 10 }, watcher.heard);

        contexts.gameState.ReplaceGold(25);
        events.Execute();
        events.Execute();
        Assert.Equal(new[] { 10, 25 }, watcher.heard);

        goldEntity.RemoveGoldListener(watcher);
        contexts.gameState.ReplaceGold(40);
        events.Execute();
        Assert.Equal(new[] { 10, 25 }, watcher.heard);
    }
}
