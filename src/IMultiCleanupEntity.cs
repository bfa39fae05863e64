/// <summary>
/// An entity of any context that carries the Cleanup flag; MultiCleanupSystem destroys it once the
/// flag is set.
/// </summary>
public interface IMultiCleanupEntity : Entitas.IEntity {
    bool markedForCleanup { get; }
}
