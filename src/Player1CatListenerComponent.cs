/// <summary>
/// Holds the IPlayer1CatListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class Player1CatListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IPlayer1CatListener> value;
}
