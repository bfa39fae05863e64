/*
 * Builds one controller pool for each configured external behavior inside the constructor. Each
 * pool is stored on its own framework entity so it can be found by behavior. The pools therefore
 * exist before any system's Initialize runs, which AddAIBehaviorSystem relies on. On teardown,
 * every controller still in use is released.
 */
using Entitas;
using UnityEngine;

public class InitializeBehaviorManagerSystem : IInitializeSystem, ITearDownSystem
{
    Contexts contexts;

	public InitializeBehaviorManagerSystem(Contexts contexts)
	{
        this.contexts = contexts;

        var btcPrefab = contexts.config.gameConfig.value.behaviorTreeControllerPrefab;

        CreatePool(btcPrefab, contexts.config.gameConfig.value.playerBehaviour, 1);
        CreatePool(btcPrefab, contexts.config.gameConfig.value.companionBehaviour, 1);
        // Starting sizes only pre-fill a pool; it grows on demand, so a 65th monster adds one more
        // instance to the monster pool.
        CreatePool(btcPrefab, contexts.config.gameConfig.value.npcMoverBehaviour, 8);
        CreatePool(btcPrefab, contexts.config.gameConfig.value.monsterBehaviour, 64);
    }

    public void Initialize()
    {
    }

    public void TearDown()
    {
        var btcPoolEntities = contexts.framework.GetEntities(FrameworkMatcher.BehaviorTreeControllerPool);
        foreach (var e in btcPoolEntities)
        {
            e.behaviorTreeControllerPool.pool.Reset();
        }
    }

	void CreatePool(GameObject prefab, BehaviorDesigner.Runtime.ExternalBehavior externalBehavior, int startingCapacity)
	{
		var btcPool = contexts.framework.CreateEntity();
		var pool = new BehaviorTreeControllerPool(prefab, externalBehavior, startingCapacity);
		btcPool.AddBehaviorTreeControllerPool(externalBehavior, pool);
	}
}
