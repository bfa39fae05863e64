/// <summary>
/// Holds the ITransitionEnterStartedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class TransitionEnterStartedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ITransitionEnterStartedListener> value;
}
