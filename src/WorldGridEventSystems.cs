/// <summary>
/// Groups the world grid Active event system into one feature so it runs as a single unit.
/// </summary>
public sealed class WorldGridEventSystems : Feature {

    public WorldGridEventSystems(Contexts contexts) {
        Add(new WorldGridActiveEventSystem(contexts));
    }
}
