/// <summary>
/// Holds the IGameOverListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class GameOverListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IGameOverListener> value;
}
