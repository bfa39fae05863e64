/// <summary>
/// Holds the IPlayerIdListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class PlayerIdListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IPlayerIdListener> value;
}
