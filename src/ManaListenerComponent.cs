/// <summary>
/// Holds the IManaListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ManaListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IManaListener> value;
}
