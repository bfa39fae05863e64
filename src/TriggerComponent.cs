/*
 * Primary-indexed GameTrigger reference, so each trigger maps to at most one entity.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class TriggerComponent : IComponent
{
    [PrimaryEntityIndex]
    public GameTrigger value;
}
