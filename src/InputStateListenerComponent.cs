/// <summary>
/// Holds the IInputStateListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class InputStateListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IInputStateListener> value;
}
