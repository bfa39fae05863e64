/// <summary>
/// Holds the IAttackAnimationTimeListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AttackAnimationTimeListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IAttackAnimationTimeListener> value;
}
