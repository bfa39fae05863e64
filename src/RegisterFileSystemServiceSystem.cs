/*
 * Publishes the injected file system service on the framework context during initialization,
 * replacing any earlier one, so other systems can read it from there.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro.Framework.FileSystem;

public class RegisterFileSystemServiceSystem : IInitializeSystem
{
	private FrameworkContext context;
	private IFileSystem service;

	public RegisterFileSystemServiceSystem(Contexts contexts, IFileSystem service)
    {
		context = contexts.framework;
		this.service = service;
    }

    public void Initialize()
    {
        context.ReplaceFileSystemService(service);
    }
}
