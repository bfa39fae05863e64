/// <summary>
/// Holds the IGoldListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class GoldListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IGoldListener> value;
}
