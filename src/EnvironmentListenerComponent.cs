/// <summary>
/// Holds the IEnvironmentListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class EnvironmentListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IEnvironmentListener> value;
}
