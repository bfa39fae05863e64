/// <summary>
/// Holds the IKilledListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class KilledListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IKilledListener> value;
}
