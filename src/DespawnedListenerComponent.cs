/// <summary>
/// Holds the IDespawnedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class DespawnedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IDespawnedListener> value;
}
