/// <summary>
/// Holds the ICombatDestroyedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class CombatDestroyedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ICombatDestroyedListener> value;
}
