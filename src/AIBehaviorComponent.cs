/*
 * Game-context component that names the external behavior tree an entity should run.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AIBehaviorComponent : IComponent
{
    public BehaviorDesigner.Runtime.ExternalBehavior externalBehavior;
}
