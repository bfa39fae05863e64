/*
 * Turns each VFX request entity into a pooled VFX instance. It spawns the prefab, triggers its
 * Play animation, places it at the requested position, optionally sorts and rotates it, and
 * initializes it with the entity. The request entity is then marked destroyed. Initialize must run
 * first to fetch the pool service.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

public sealed class VFXSystem: ReactiveSystem<GameEntity>, IInitializeSystem {
    
    private IGameObjectPoolService poolService;

    public VFXSystem(Contexts contexts): base(contexts.game){

    }

    public void Initialize(){
        poolService = Contexts.sharedInstance.framework.gameObjectPoolService.value;
    }

    protected override void Execute(List<GameEntity> entities){
        foreach(var e in entities){

            // create
            var vfx = poolService.GetInstance<VFX>(
                e.vFX.data.prefab
            );

            // play
            vfx.animator.SetTrigger(playTrigger);

            // positioning
            vfx.transform.position = e.position.value;

            if(e.vFX.data.sort && vfx.sortingGroup != null){
                vfx.sortingGroup.sortingLayerID = Constants.SortingLayer.World;
                // The sorting order is derived from the y position through
                // Formula.GetSortingOrder.
                vfx.sortingGroup.sortingOrder = Formula.GetSortingOrder(e.position.value.y);
            }

            if(e.vFX.data.randomizeRotationZ){
                vfx.transform.Rotate(0f, 0f, UnityEngine.Random.Range(0, 360));
            }

            vfx.Initialize(e);

            // The request is consumed once its effect is spawned.
            e.isDestroyed = true;
        }
    }

    protected override bool Filter(GameEntity entity){
        // Skips requests that have no data or whose view is already set.
        return entity.vFX.data != null && entity.vFX.view == null;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context){
        return context.CreateCollector(GameMatcher.AllOf(
            GameMatcher.VFX, GameMatcher.Position
        ));
    }

    /// <summary>
    /// Hashed once and shared, so SetTrigger does not hash the string again for each effect.
    /// </summary>
    private static int playTrigger = Animator.StringToHash("Play");
}
