/*
 * Behavior tree condition that collects the opposing side's hitbox colliders inside a circle
 * around the entity and succeeds when at least one is found. OnStart picks the layer mask and
 * fixes the radius, so changes to distance or multiplyDistance only take effect the next time the
 * task starts. OnUpdate rebuilds the units list on every tick.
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
    public class EntityUnitsWithinDistance : EntityUnitsWithinBaseTask
    {
        public SharedFloat distance;
        public float multiplyDistance = 1.0f;

        int mask;
        float cachedDistance;
        List<GameEntity> _units = new List<GameEntity>();

        public override List<GameEntity> units => _units;

        public override void OnReset()
        {
            distance = 0.0f;
            multiplyDistance = 1.0f;
        }

        public override void OnStart()
        {
            var prop = entity.Value;
            // Player-controlled entities look for monster hitboxes, and any other entity looks for
            // player hitboxes.
            mask = prop.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;
            // For example, distance 3 and multiplyDistance 1.5 give a radius of 4.5.
            cachedDistance = distance.Value * multiplyDistance;
        }

        public override TaskStatus OnUpdate()
        {
            var prop = entity.Value;
            // Cleared on each tick so that units holds only this tick's hits. _units is never
            // reassigned, so callers always see the same list object.
            _units.Clear();

            var count = 0;
            var colliders = Physics2DUtility.OverlapCircle(prop.view.transform.position, cachedDistance, mask, out count);
            for (int i = 0; i < count; i += 1)
            {
                // Each hit collider's GameObject must carry an entity link. The linked entity is
                // cast with "as", so anything that isn't a GameEntity becomes a null entry.
                _units.Add(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
            }

            return (count > 0) ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
}
