/// <summary>
/// Holds the IInCombatModeListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class InCombatModeListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IInCombatModeListener> value;
}
