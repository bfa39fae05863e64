using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class SwapPlayerTests
{
    // A hero as the spawn leaves it: a view with a body, its view controller and the model the
    // controller took from the pool (the animator and its event handler).
    internal static GameEntity Hero(Contexts contexts, int playerId, Vector3 position, Vector2 facing, out GameObject model)
    {
        var e = contexts.game.CreateEntity();
        e.AddPlayerId(playerId);
        e.isPlayerControlled = true;
        e.AddUnitFlags(UnitFlags.None);
        e.AddFacing(facing);
        var view = new GameObject("Hero" + playerId);
        view.transform.position = position;
        e.AddView(view, view.transform);
        e.AddRigidbody2D(view.AddComponent<Rigidbody2D>());
        var controller = view.AddComponent<UnitViewController>();
        model = new GameObject("Model" + playerId);
        var unit = model.AddComponent<Unit>();
        unit.animator = model.AddComponent<Animator>();
        unit.animationEventHandler = model.AddComponent<UnitAnimationEventHandler>();
        unit.tinter = model.AddComponent<SpriteRendererTinter>();
        typeof(SpriteRendererTinter).GetField("renderers", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(unit.tinter, new SpriteRenderer[0]);
        typeof(UnitViewController).GetProperty("model").SetValue(controller, unit);
        typeof(UnitViewController).GetProperty("entity").SetValue(controller, e);
        e.AddUnitViewController(controller);
        return e;
    }

    [Fact]
    public void ASwapCommandExchangesTheHeroesOnceBothHaveTeleportedOut()
    {
        Contexts.sharedInstance = null;
        EngineLoop.Reset();
        var contexts = Contexts.sharedInstance;
        contexts.framework.SetTimeService(new UnityTimeService());
        contexts.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        contexts.gameState.isPlayer1Cat = true;
        var cat = Hero(contexts, 0, new Vector3(1f, 2f, 0f), Vector2.right, out GameObject catModel);
        var dog = Hero(contexts, 1, new Vector3(-3f, 0f, 0f), Vector2.down, out GameObject dogModel);
        var config = ScriptableObject.CreateInstance<GameConfigData>();
        config.companionBehaviour = ScriptableObject.CreateInstance<ExternalBehaviorTree>();
        contexts.config.SetGameConfig(config);
        var companionControl = new SetCompanionBehaviorControllerSystem(contexts);
        dog.isAIPlayer = true;
        var system = new SwapPlayerSystem(contexts);

        for (int swap = 0; swap < 2; swap++)
        {
            // The Action button (ProcessConsoleInputSystem) asks player 0 to swap.
            var player = contexts.game.GetEntityWithPlayerId(0);
            var companion = contexts.game.GetEntityWithPlayerId(1);
            player.ReplaceSwapPlayerCommand(contexts.framework.timeService.value.time + 0.25f);
            system.Execute();
            Assert.False(player.hasSwapPlayerCommand);

            // Nothing moves until both swap animations have played out.
            EngineLoop.Send(player.unitViewController.value.model.gameObject, "AnimationEvent_OnTeleportOutEnd");
            system.Execute();
            Assert.Same(player, contexts.game.GetEntityWithPlayerId(0));

            EngineLoop.Send(companion.unitViewController.value.model.gameObject, "AnimationEvent_OnTeleportOutEnd");
            system.Execute();
            Assert.Same(companion, contexts.game.GetEntityWithPlayerId(0));
            Assert.Same(player, contexts.game.GetEntityWithPlayerId(1));
            Assert.True(player.isAIPlayer);
            Assert.False(companion.isAIPlayer);
            // The companion tree goes with the AI to the hero who was played.
            companionControl.Execute();
            Assert.Same(config.companionBehaviour, player.aIBehavior.externalBehavior);
            Assert.False(companion.hasAIBehavior);
            Assert.Equal(swap == 0 ? new Vector3(-3f, 0f, 0f) : new Vector3(1f, 2f, 0f), cat.view.transform.position);
            Assert.Equal(swap == 0 ? Vector2.down : Vector2.right, cat.facing.value);
            Assert.Equal(swap == 1, contexts.gameState.isPlayer1Cat);

            EngineLoop.Send(catModel, "AnimationEvent_OnTeleportInEnd");
            EngineLoop.Send(dogModel, "AnimationEvent_OnTeleportInEnd");
        }
    }
}
