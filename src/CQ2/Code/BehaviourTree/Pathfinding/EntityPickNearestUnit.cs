/*
 * Picks the closest usable unit from another task's units list and stores it in storeIn. Killed
 * units and those flagged CannotBeTargeted are skipped, and distances are compared squared, which
 * keeps the same order as true distances.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskDescription("Follow the target using pseudo pathfinding.")]
    [TaskCategory("Cat Quest/Movement")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class EntityPickNearestUnit : Action
    {
        public SharedGameEntity entity;
        public EntityUnitsWithinBaseTask task;
        public SharedGameEntity storeIn;

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            // Cleared first so a failed pick leaves storeIn null rather than a stale unit.
            storeIn.Value = null;

            GameEntity unit = null;
            float distance = float.PositiveInfinity;

            foreach (var temp in task.units)
            {
                bool skip = temp.isKilled || temp.unitFlags.value.HasUnitFlag(UnitFlags.CannotBeTargeted);
                
                if(skip) continue;

                Vector3 direction = temp.view.transform.position - entity.view.transform.position;
                
                // The strict comparison keeps the earlier unit when two are equally close.
                if (direction.sqrMagnitude < distance)
                {
                    distance = direction.sqrMagnitude;
                    unit = temp;
                }
            }
            
            if(unit == null)
                return TaskStatus.Failure;

            storeIn.Value = unit;

            return TaskStatus.Success;
        }
    }
}
