using DG.Tweening;
using Entitas;
using UnityEngine;

/// <summary>
/// Manages the visible collectible objects. First, it destroys the objects of drops that were
/// picked up and marks those entities for cleanup. Second, it turns each spawn request (a position
/// and amount not yet taken) into a pooled gold or experience object at that position. The object
/// either drifts by a small random offset or settles immediately. `Initialize` must run before
/// `Execute`, because the pool service is only read there.
/// </summary>
public class CollectiblesSystem : IInitializeSystem, IExecuteSystem
{
	private readonly FrameworkContext frameworkContext;
	private readonly GameContext gameContext;
	private IGroup<GameEntity> pickedUpDrops;
	private IGroup<GameEntity> spawnRequests;
	private IGameObjectPoolService poolService;
	private readonly GameObject goldPrefab;
	private readonly GameObject expPrefab;

	public CollectiblesSystem(Contexts contexts)
	{
		frameworkContext = contexts.framework;
		gameContext = contexts.game;
		pickedUpDrops = gameContext
			.GetGroup(GameMatcher.AllOf(GameMatcher.CollectibleObject));
		spawnRequests = gameContext.GetGroup(
			GameMatcher.AllOf(GameMatcher.Position, GameMatcher.CollectibleAmount)
				.NoneOf(GameMatcher.CollectibleTaken));

		goldPrefab = contexts.config.gameConfig.value.prefabs.gold;
		expPrefab = contexts.config.gameConfig.value.prefabs.exp;
	}

	public void Initialize()
	{
		// The pool service is fetched here rather than in the constructor, so it has to be set on
		// the framework context before initialization.
		poolService = frameworkContext.gameObjectPoolService.value;
	}

	public void Execute()
	{
		// Picked-up drops are handled before spawn requests in every pass.
		foreach (var entity in pickedUpDrops) {
			entity.collectibleObject.value.Destroy();
			entity.markedForCleanup = true;
		}

		foreach (var entity in spawnRequests) {
			Collectible collectible = null;
			// The prefab is chosen by flag, gold first. A request that is neither gold nor
			// experience gets no instance.
			if (entity.isCollectibleGold) {
				collectible = poolService.GetInstance<Collectible>(goldPrefab);
			}
			else if (entity.isCollectibleExp) {
				collectible = poolService.GetInstance<Collectible>(expPrefab);
			}

			collectible.amount = entity.collectibleAmount.value;
			collectible.transform.position = entity.position.value;
			collectible.UpdateSkin(entity.position.value);

			if (entity.isCollectibleSpawnWithAnimation) {
				// The offset is a random point within a 0.5 radius with z zeroed, so the drift
				// stays in the 2D plane. Sorting is refreshed on every tween step, and the end
				// callback runs when the 0.3-second move finishes.
				var randomOffsetDirection = Random.insideUnitSphere * 0.5f;
				randomOffsetDirection.z = 0;
				collectible.transform.DOKill();
				collectible.transform
					.DOBlendableMoveBy(randomOffsetDirection, 0.3f)
					.OnUpdate(collectible.UpdateSorting)
					.OnComplete(collectible.EndOfMovementCallBack);
			}
			else {
				collectible.EndOfMovementCallBack();
			}

			// Sorting is set once here as well, so the object sorts correctly before its first
			// tween update.
			collectible.UpdateSorting();

			entity.markedForCleanup = true;
		}
	}
}
