/// <summary>
/// Holds the IEquippedSpellsListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class EquippedSpellsListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IEquippedSpellsListener> value;
}
