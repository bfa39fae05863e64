/*
 * Turns spawner request entities into live spike traps, and tears a trap down once its entity no
 * longer has a View. Each frame, every SpikeTrapSpawner request takes a trap from the object pool,
 * copies the spawner's settings and transform onto it, sets it up, creates the active trap entity
 * and records that entity back on the spawner. Each handled request or despawned entity is then
 * marked for cleanup. Initialize must run before Execute, because the pool service is fetched
 * there.
 */
using UnityEngine;
using Entitas;

public class SpikeTrapSpawnSystem : IInitializeSystem, IExecuteSystem
{
    IGameObjectPoolService poolService;
    readonly GameContext game;

    readonly IGroup<GameEntity> spawnRequests;
    readonly IGroup<GameEntity> despawnRequests;

    public SpikeTrapSpawnSystem(Contexts contexts)
    {
        game = contexts.game;
        spawnRequests = game.GetGroup(GameMatcher.SpikeTrapSpawner);
        // Trap entities that lose their View component enter this group and are destroyed in
        // Execute.
        despawnRequests = game.GetGroup(GameMatcher.AllOf(GameMatcher.SpikeTrap).NoneOf(GameMatcher.View));
    }

    public void Initialize()
    {
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    public void Execute()
    {
        foreach (var req in spawnRequests)
        {
            var prefab = Contexts.sharedInstance.config.gameConfig.value.prefabs.spikeTrap;
            var trap = poolService.GetInstance<SpikeTrapBehaviour>(prefab);
            SetTrapData(trap, req.spikeTrapSpawner.value);

            trap.Setup();
            trap.source = game.CreateActiveSpikeTrap(trap);
            req.spikeTrapSpawner.value.spawnedEntity = trap.source;
            req.markedForCleanup = true;
        }

        foreach (var req in despawnRequests)
        {
            req.spikeTrap.value.Destroy();
            req.markedForCleanup = true;
        }
    }

    private void SetTrapData(SpikeTrapBehaviour trap, SpikeTrapSpawner data)
    {
        trap.activateOnTouch = data.activateOnTouch;
        trap.hideDelay = data.hideDelay;
        trap.alwaysLive = data.alwaysLive;
        // The list is cleared before copying because pooled instances can carry durations from an
        // earlier use.
        trap.durations.Clear();
        foreach (var item in data.durations)
        {
            trap.durations.Add(item);
        }
        trap.startLive = data.startLive;
        trap.damageInterval = data.damageInterval;
        trap.transform.SetPositionAndRotation(data.transform.position, data.transform.rotation);
        // Scale is the component-wise product of the trap's current scale and the spawner's:
        // (1,1,1) times (2,1,1) gives (2,1,1).
        trap.transform.localScale = new Vector3(trap.transform.localScale.x * data.transform.localScale.x,
                                                trap.transform.localScale.y * data.transform.localScale.y,
                                                trap.transform.localScale.z * data.transform.localScale.z);
        // Spikes are initialized after every setting and the transform are applied, so they see
        // the final values.
        trap.InitializeSpikes();
    }
}
