/// <summary>
/// Holds the IRangedWeaponHPReductionRemovedListener list an entity notifies; excluded from Entitas
/// code generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class RangedWeaponHPReductionRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IRangedWeaponHPReductionRemovedListener> value;
}
