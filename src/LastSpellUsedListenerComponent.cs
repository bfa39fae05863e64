/// <summary>
/// Holds the ILastSpellUsedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class LastSpellUsedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ILastSpellUsedListener> value;
}
