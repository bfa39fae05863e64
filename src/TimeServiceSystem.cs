/*
 * Forwards lifecycle calls to the time service stored on the framework context: Initialize once,
 * then Execute on each system update. RegisterTimeServiceSystem must have initialized first, or
 * the service lookup fails.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class TimeServiceSystem : IInitializeSystem, IExecuteSystem
{
    private readonly FrameworkContext frameworkContext;

    public TimeServiceSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
    }

    public void Initialize()
    {
        frameworkContext.timeService.value.Initialize();
    }

    public void Execute()
    {
        frameworkContext.timeService.value.Execute();
    }
}
