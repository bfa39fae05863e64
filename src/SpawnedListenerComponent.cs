/// <summary>
/// Holds the ISpawnedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class SpawnedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ISpawnedListener> value;
}
