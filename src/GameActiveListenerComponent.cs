/// <summary>
/// Holds the IGameActiveListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class GameActiveListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IGameActiveListener> value;
}
