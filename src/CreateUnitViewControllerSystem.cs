/*
 * Runs when a unit entity with no view controller gets a spawn command. It takes a view controller
 * from the object pool, links it with the entity, and registers its game object and transform as
 * the entity's view. Player, monster and NPC entities are then flagged as spawned. Players also
 * become the camera follow target and activate immediately, and monsters also receive a fresh AI
 * state.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CreateUnitViewControllerSystem : ReactiveSystem<GameEntity>
{
    readonly FrameworkContext frameworkContext;
    readonly ConfigContext configContext;

    public CreateUnitViewControllerSystem(Contexts contexts) : base(contexts.game)
    {
        frameworkContext = contexts.framework;
        configContext = contexts.config;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity e in entities)
        {
            UnitViewController unitViewController = frameworkContext.gameObjectPoolService.value.GetInstance<UnitViewController>(configContext.gameConfig.value.prefabs.unitViewController);
            e.AddUnitViewController(unitViewController);
            unitViewController.Initialize(e);
            e.AddView(unitViewController.gameObject, unitViewController.transform);

            if (e.isPlayerControlled)
            {
                e.AddCameraFollowTarget(unitViewController.transform);
                // Players activate with zero duration, while other systems activate monsters and
                // NPCs over 0.5s.
                unitViewController.Activate(0);
                e.isSpawned = true;
            }

            if(e.isMonster)
            {
                e.isSpawned = true;

                // These buffers fill the castTimers and projectileTimers slots, in AddAIState
                // argument order.
                float[] timerBuffers = new float[8];
                float[] projectileBuffers = new float[4];

                // The monster starts with no target, and with the roll timer and both threat
                // values at zero.
                e.AddAIState(null, timerBuffers, projectileBuffers, 0, 0, 0);
            }

            if(e.isNPC) {
                e.isSpawned = true;
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        // Units that already have a controller are skipped, so a repeated spawn command does not
        // take a second pooled instance.
        return entity.hasUnit && !entity.hasUnitViewController;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.Unit, GameMatcher.SpawnCommand));
    }
}
