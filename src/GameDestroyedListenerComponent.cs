/// <summary>
/// Holds the IGameDestroyedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class GameDestroyedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IGameDestroyedListener> value;
}
