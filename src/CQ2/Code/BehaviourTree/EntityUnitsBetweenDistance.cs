/*
 * Finds opposing units in a ring around the entity and exposes them through units for picking
 * tasks such as EntityPickNearestUnit. OnStart picks the hitbox layer of the other side. Each
 * update refills the list from a circle of radius maxDistance, then removes whatever also overlaps
 * a circle of radius minDistance, and succeeds only if something remains.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Entitas.Unity;
using Gardaro.Core;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    [TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}WithinDistanceIcon.png")]
    public class EntityUnitsBetweenDistance : EntityUnitsWithinBaseTask
    {
        public SharedFloat minDistance;
        public SharedFloat maxDistance;
        
        private int mask;
        private List<GameEntity> _units = new List<GameEntity>();

        public override List<GameEntity> units => _units;

        public override void OnReset()
        {
            minDistance = 0f;
            maxDistance = 2f;
        }

        public override void OnStart()
        {
            GameEntity entity = this.entity.Value;
            mask = entity.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;
 
            _units.Clear();
            
            int unitCount = 0;
            Collider2D[] colliders = Physics2DUtility.OverlapCircle(entity.view.transform.position, maxDistance.Value, mask, out unitCount);
            
            for (int i = 0; i < unitCount; i++)
            {
                _units.Add(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
            }
            
            // The inner circle is centred on entity.position, not the view transform used above;
            // with min 1 and max 2, a unit whose hitbox reaches within 1 is removed, while one
            // overlapping only between 1 and 2 stays.
            colliders = Physics2DUtility.OverlapCircle(entity.position.value, minDistance.Value, mask, out unitCount);
            
            for (int i = 0; i < unitCount; i++)
            {
                _units.Remove(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
            }
            
            return _units.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
