/// <summary>
/// Holds the ITransitionEnterEndedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class TransitionEnterEndedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ITransitionEnterEndedListener> value;
}
