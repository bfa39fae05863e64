/// <summary>
/// Holds the IEquippedItemsListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class EquippedItemsListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IEquippedItemsListener> value;
}
