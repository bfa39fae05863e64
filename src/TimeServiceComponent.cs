/*
 * Stores the time service, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class TimeServiceComponent : IComponent
{
    public ITimeService value;
}
