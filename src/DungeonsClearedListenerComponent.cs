/// <summary>
/// Stores, on one entity, a list of dungeons-cleared listener objects.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class DungeonsClearedListenerComponent : Entitas.IComponent {
    public System.Collections.Generic.List<IDungeonsClearedListener> value;
}
