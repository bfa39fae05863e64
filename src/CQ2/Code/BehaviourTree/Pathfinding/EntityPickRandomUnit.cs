/*
 * Stores a randomly chosen unit from an EntityUnitsWithinDistance task's current list into
 * storeIn. The integer Random.Range excludes Count, so indices run from 0 to Count-1, and the list
 * must be non-empty, as it is after that task succeeds.
 */
using System.Linq;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Gardaro.Core;
using Random = UnityEngine.Random;

namespace CQ2.Code.BehaviourTree.Pathfinding
{
    [TaskDescription("Follow the target using pseudo pathfinding.")]
    [TaskCategory("Cat Quest/Movement")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class EntityPickRandomUnit : Action
    {
        public SharedGameEntity entity;
        public EntityUnitsWithinDistance task;
        public SharedGameEntity storeIn;
        
        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            storeIn.Value = task.units.ElementAt(Random.Range(0,task.units.Count));

            return TaskStatus.Success;
        }
    }
}
