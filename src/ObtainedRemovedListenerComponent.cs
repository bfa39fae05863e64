/// <summary>
/// Holds the IObtainedRemovedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ObtainedRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IObtainedRemovedListener> value;
}
