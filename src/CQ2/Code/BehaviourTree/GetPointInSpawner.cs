/*
 * Action that picks a random point inside the spawn area linked to the entity's spawner and stores
 * it as the target position.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class GetPointInSpawner : Action
    {
        public SharedGameEntity entity;
        public SharedVector3 targetPosition;

        public override TaskStatus OnUpdate()
        {
            GameEntity npc = entity.Value;
            
            // An entity without a spawner reference leaves the target position unchanged, yet the
            // task still succeeds.
            if(npc.hasSpawnerRef)
            {                                
                targetPosition.Value = npc.spawnerRef.value.spawner.link.GetRandomPointInSpawnArea();
            }

            return TaskStatus.Success;
        }
    }
}
