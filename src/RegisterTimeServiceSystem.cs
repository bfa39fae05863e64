/*
 * Publishes the injected time service on the framework context during initialization, replacing
 * any earlier one; TimeServiceSystem reads it from there.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class RegisterTimeServiceSystem : IInitializeSystem
{
	private FrameworkContext context;
	private ITimeService service;

    public RegisterTimeServiceSystem(Contexts contexts, ITimeService service)
    {
		context = contexts.framework;
		this.service = service;
    }

    public void Initialize()
    {
        context.ReplaceTimeService(service);
    }
}
