/// <summary>
/// Holds the ISpellsAttainedListRemovedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class SpellsAttainedListRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ISpellsAttainedListRemovedListener> value;
}
