/*
 * Behaviour-tree action that returns Failure on every update without touching the entity or its
 * target, so a sequence containing it stops there and a selector moves on to its next child.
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
    public class EntityFindTarget : Action
    {
        public SharedGameEntity entity;
        public SharedGameEntity targetEntity;
        public EntityUnitsWithinBaseTask task;
        
        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Failure;
        }
    }
}
