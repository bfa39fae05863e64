/// <summary>
/// Holds the IRangedWeaponHPReductionListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class RangedWeaponHPReductionListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IRangedWeaponHPReductionListener> value;
}
