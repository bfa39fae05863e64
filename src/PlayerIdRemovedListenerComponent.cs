/// <summary>
/// Holds the IPlayerIdRemovedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class PlayerIdRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IPlayerIdRemovedListener> value;
}
