/*
 * Mirrors CameraFollowTarget components into ProCamera2D's target list. Each add or removal of
 * that component re-registers the entity's transform, or, once the component is gone, drops its
 * view transform. Initialize enables following on both axes, and TearDown disables it and clears
 * every target.
 */
using System.Collections.Generic;
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

public sealed class CameraFollowSystem : ReactiveSystem<GameEntity>, IInitializeSystem, ITearDownSystem {
	public CameraFollowSystem(Contexts contexts) : base(contexts.game) {
	}

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
		return context.CreateCollector(GameMatcher.CameraFollowTarget.AddedOrRemoved());
	}

	protected override bool Filter (GameEntity entity) {
		return	entity.hasCameraFollowTarget || entity.hasView;
	}

	protected override void Execute (List<GameEntity> entities) {
		foreach (var entity in entities) {
			if(entity.hasCameraFollowTarget){
				// Both branches remove before adding so the entry is rebuilt; AI players get zero
				// horizontal and vertical influence, others get full influence and an immediate
				// recenter.
				if(entity.isAIPlayer){
					ProCamera2D.Instance.RemoveCameraTarget(entity.cameraFollowTarget.transform, 0f);
					ProCamera2D.Instance.AddCameraTarget(entity.cameraFollowTarget.transform, 0f, 0f, 0f);
				}else{
					ProCamera2D.Instance.RemoveCameraTarget(entity.cameraFollowTarget.transform, 0f);
					ProCamera2D.Instance.AddCameraTarget(entity.cameraFollowTarget.transform, 1f, 1f);
					ProCamera2D.Instance.CenterOnTargets();
				}
			}else{
				ProCamera2D.Instance.RemoveCameraTarget(entity.view.gameObject.transform, 0f);
			}
		}
	}

	void IInitializeSystem.Initialize () {
		ProCamera2D.Instance.FollowHorizontal = true;
		ProCamera2D.Instance.FollowVertical = true;
	}

	void ITearDownSystem.TearDown () {
        ProCamera2D.Instance.FollowHorizontal = false;
        ProCamera2D.Instance.FollowVertical = false;
        ProCamera2D.Instance.RemoveAllCameraTargets(0f);
	}

}
