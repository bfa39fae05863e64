/// <summary>
/// Holds the IInCombatModeRemovedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class InCombatModeRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IInCombatModeRemovedListener> value;
}
