/*
 * Feature that groups the six service-registration systems, each placing one service from the
 * Services bundle on the framework context. Children initialize in the order they are added, from
 * scene management through to the file system.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class ServiceRegistrationSystems : Feature
{
    public ServiceRegistrationSystems(Contexts contexts, Services services)
    {
		Add(new RegisterSceneManagementServiceSystem(contexts, services.scene));
		Add(new RegisterCameraServiceSystem(contexts, services.camera));
		Add(new RegisterParticleSystemServiceSystem(contexts, services.particleSystems));
		Add(new RegisterTimeServiceSystem(contexts, services.time));
        Add(new RegisterGameObjectPoolServiceSystem(contexts, services.gameObject));
        Add(new RegisterFileSystemServiceSystem(contexts, services.fileSystem));
    }
}
