/*
 * Holds the controller running an entity's tree and raises a self-targeted event when it changes.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Event(EventTarget.Self)]
public class BehaviorTreeControllerComponent : IComponent
{
    public BehaviorTreeController value;
}
