/*
 * Abstract Behavior Designer condition that holds a shared game entity and exposes a list of units
 * that each subclass fills or supplies.
 */
using System.Collections.Generic;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using Entitas.Unity;

using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public abstract class EntityUnitsWithinBaseTask : Conditional
    {
        public SharedGameEntity entity;

        /// <summary>
        /// Subclasses decide whether this list is rebuilt by the task or read from elsewhere.
        /// </summary>
        public abstract List<GameEntity> units { get; }
    }
}
