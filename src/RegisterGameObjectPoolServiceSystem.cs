/*
 * Publishes the injected GameObject pool service on the framework context and then initializes it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class RegisterGameObjectPoolServiceSystem : IInitializeSystem
{
    private readonly FrameworkContext frameworkContext;
    private IGameObjectPoolService service;

    public RegisterGameObjectPoolServiceSystem(Contexts contexts, IGameObjectPoolService service)
    {
        frameworkContext = contexts.framework;
        this.service = service;
    }

    public void Initialize()
    {
        frameworkContext.ReplaceGameObjectPoolService(service);
        // Initialized only after it has been stored, so anything the service's Initialize reaches
        // through the framework context already finds it there.
        service.Initialize();
    }

}
