/*
 * Publishes the injected scene management service on the framework context during initialization,
 * replacing any earlier one; SceneManagementServiceSystem reads it in its own Initialize.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class RegisterSceneManagementServiceSystem : IInitializeSystem
{
	private FrameworkContext context;
	private ISceneManagementService service;

    public RegisterSceneManagementServiceSystem(Contexts contexts, ISceneManagementService service)
    {
		context = contexts.framework;
		this.service = service;
    }

    public void Initialize()
    {
        context.ReplaceSceneManagementService(service);
    }
}
