/*
 * When a GameMode component is added with the SinglePlayer value, reweights the camera targets so
 * only player 0 pulls the camera. Player 0 gets full influence and player 1 gets zero, both
 * applied with zero duration.
 */
using System.Collections.Generic;
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraInfluenceSystem : ReactiveSystem<GameStateEntity> {

    GameStateContext gameStateContext;

	public CameraInfluenceSystem(Contexts contexts) : base(contexts.gameState) {
	    this.gameStateContext = contexts.gameState;
	}

	protected override void Execute (List<GameStateEntity> entities) {
		foreach (var item in entities) {
            // Players 0 and 1 are looked up from the shared contexts, not from the triggering
            // entity, so each collected entity repeats the same work.
            var player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            var companion = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            var playerCameraTarget = ProCamera2D.Instance.GetCameraTarget(player.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(playerCameraTarget, 1f, 1f, 0f);

            var companionCameraTarget = ProCamera2D.Instance.GetCameraTarget(companion.view.transform);
            ProCamera2D.Instance.AdjustCameraTargetInfluence(companionCameraTarget, 0f, 0f, 0f);
        }
    }

	protected override bool Filter (GameStateEntity entity) {
		return entity.hasGameMode && entity.gameMode.value == GameMode.SinglePlayer;
	}

	protected override ICollector<GameStateEntity> GetTrigger (IContext<GameStateEntity> context) {
		return context.CreateCollector(GameStateMatcher.GameMode);
	}
}
