/*
 * Framework component that pairs an external behavior with its controller pool; the primary index
 * allows lookup by behavior.
 */
using BehaviorDesigner.Runtime;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
public class BehaviorTreeControllerPoolComponent : IComponent 
{
    [PrimaryEntityIndex]
    public ExternalBehavior externalBehavior;
    public BehaviorTreeControllerPool pool;
}
