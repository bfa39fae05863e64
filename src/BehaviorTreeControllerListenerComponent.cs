/// <summary>
/// Holds the IBehaviorTreeControllerListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class BehaviorTreeControllerListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IBehaviorTreeControllerListener> value;
}
