/*
 * Collects the opposing units whose hitboxes overlap a circle of radius distance around the
 * entity's view and keeps them in a reused list exposed through units for EntityPickNearestUnit
 * and EntityPickRandomUnit. OnStart fixes the layer mask from whether the entity is player
 * controlled, and each update rebuilds the list, succeeding only when it is non-empty.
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
    [TaskIcon("{SkinColor}WithinDistanceIcon.png")]
    public class EntityUnitsWithinDistance : EntityUnitsWithinBaseTask
    {

        public SharedFloat distance;

        private int mask;
        private List<GameEntity> _units = new List<GameEntity>();

        public override List<GameEntity> units => _units;
        
        public override void OnReset()
        {
            distance = 1f;
        }
        
        public override void OnStart()
        {
            GameEntity entity = this.entity.Value;
            mask = entity.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
        }

        public override TaskStatus OnUpdate()
        {
            GameEntity entity = this.entity.Value;

            int unitCount = 0;
            Collider2D[] colliders = Physics2DUtility.OverlapCircle(entity.view.transform.position, distance.Value, mask, out unitCount);

            _units.Clear();
            
            // Only the first unitCount entries of colliders are read.
            for (int i = 0; i < unitCount; i++)
            {
                _units.Add( colliders[i].gameObject.GetEntityLink().entity as GameEntity);
            }

            return _units.Count > 0 ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
