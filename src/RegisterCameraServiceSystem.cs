/*
 * Publishes the injected camera service on the framework context during initialization, replacing
 * any earlier one, so other systems can read it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class RegisterCameraServiceSystem : IInitializeSystem
{
	private FrameworkContext context;
	private ICameraService service;

    public RegisterCameraServiceSystem(Contexts contexts, ICameraService service)
    {
		context = contexts.framework;
		this.service = service;
    }

    public void Initialize()
    {
        context.ReplaceCameraService(service);
    }
}
