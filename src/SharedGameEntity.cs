/*
 * Behavior Designer shared variable holding a GameEntity, with implicit wrapping from GameEntity.
 */
using System;
using BehaviorDesigner.Runtime;

[Serializable]
public class SharedGameEntity : SharedVariable<GameEntity>
{
    public static implicit operator SharedGameEntity(GameEntity value) { return new SharedGameEntity { Value = value }; }
}
