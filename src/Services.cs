/*
 * Holds one reference to each engine-facing service so other code can reach them all through a
 * single object.
 */
using Gardaro.Framework.FileSystem;

public class Services
{
    public ISceneManagementService scene;
    public ICameraService camera;
    public IParticleSystemService particleSystems;
    public ITimeService time;
    public IGameObjectPoolService gameObject;
    public IFileSystem fileSystem;
    public InputService input;
}
