/// <summary>
/// Holds the ISpellsAttainedListListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class SpellsAttainedListListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ISpellsAttainedListListener> value;
}
