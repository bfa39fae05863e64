/// <summary>
/// Holds the ISpellStatusRefListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class SpellStatusRefListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ISpellStatusRefListener> value;
}
