/// <summary>
/// Holds the IReviveCountListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ReviveCountListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IReviveCountListener> value;
}
