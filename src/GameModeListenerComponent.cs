/// <summary>
/// Holds the IGameModeListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class GameModeListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IGameModeListener> value;
}
