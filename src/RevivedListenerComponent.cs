/// <summary>
/// Holds the IRevivedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class RevivedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IRevivedListener> value;
}
