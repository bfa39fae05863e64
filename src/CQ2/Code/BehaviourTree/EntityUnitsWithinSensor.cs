/*
 * Behavior tree condition that reuses the targets list of the entity's combat sensor instead of
 * running its own physics query, and succeeds while that list has any entry.
 */
using System.Collections.Generic;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using Entitas.Unity;

using Gardaro.Core;

using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class EntityUnitsWithinSensor : EntityUnitsWithinBaseTask
    {
        /// <summary>
        /// The list is looked up through the entity every time the property is read.
        /// </summary>
        public override List<GameEntity> units => entity.Value.unitViewController.value.combatSensor.targets;

        public override TaskStatus OnUpdate() {
            return units.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
