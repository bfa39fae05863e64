/// <summary>
/// Holds the ITransitionExitStartedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class TransitionExitStartedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ITransitionExitStartedListener> value;
}
