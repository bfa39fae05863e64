/// <summary>
/// Holds the ITransitionExitEndedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class TransitionExitEndedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ITransitionExitEndedListener> value;
}
