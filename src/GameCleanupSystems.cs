/// <summary>
/// Holds the one system that destroys flagged game entities in the cleanup pass.
/// </summary>
public sealed class GameCleanupSystems : Feature {

    public GameCleanupSystems(Contexts contexts) {
        Add(new DestroyDestroyedGameSystem(contexts));
    }
}
