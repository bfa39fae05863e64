using Entitas;

/// <summary>
/// The framework side that Bootstrap runs from the first frame, before the game systems start:
/// services, settings, time, scene changes, particles, camera commands, audio, input and the GUI
/// and transition events. Order matters: the services are registered first, since the systems
/// below read them in their Initialize, and the time service steps before anything reads time.
/// </summary>
public sealed class FrameworkSystems : Feature
{
    public FrameworkSystems(Contexts contexts, Services services)
    {
        Add(new ServiceRegistrationSystems(contexts, services));
        // Loads the saved settings, which Bootstrap applies right after Initialize.
        Add(new InitializeFrameworkSystem(contexts));
        Add(new TimeServiceSystem(contexts));

        // Subscribes to scene commands when constructed, so it is in place before Bootstrap.Start
        // sends the first one.
        Add(new SceneManagementServiceSystem(contexts));
        Add(new ParticleSystemServiceSystem(contexts));
        Add(new FrameworkCameraShakeSystem(contexts));
        Add(new FrameworkCameraConstantShakeSystem(contexts));

        Add(new AudioSystem(contexts));
        Add(new InputSystems(contexts));

        Add(new GUIEventSystems(contexts));
        Add(new FrameworkEventSystems(contexts));

        // Shake commands are destroyed at cleanup, after the camera systems above handled them.
        Add(new FrameworkCameraCommandCleanupSystem(contexts));
    }
}
