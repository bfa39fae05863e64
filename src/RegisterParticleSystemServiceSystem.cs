/*
 * Publishes the injected particle service on the framework context during initialization,
 * replacing any earlier one; ParticleSystemServiceSystem later reads it from there.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class RegisterParticleSystemServiceSystem : IInitializeSystem
{
	private FrameworkContext context;
	private IParticleSystemService service;

    public RegisterParticleSystemServiceSystem(Contexts contexts, IParticleSystemService service)
    {
		context = contexts.framework;
		this.service = service;
    }

    public void Initialize()
    {
        context.ReplaceParticleSystemService(service);
    }

}
