/// <summary>
/// Holds the IObtainedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ObtainedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IObtainedListener> value;
}
