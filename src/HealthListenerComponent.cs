/// <summary>
/// Holds the IHealthListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class HealthListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IHealthListener> value;
}
