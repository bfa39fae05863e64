/// <summary>
/// Holds the IReviveCountRemovedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ReviveCountRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IReviveCountRemovedListener> value;
}
