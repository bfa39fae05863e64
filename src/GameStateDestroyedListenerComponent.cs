/// <summary>
/// Holds the IGameStateDestroyedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class GameStateDestroyedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IGameStateDestroyedListener> value;
}
