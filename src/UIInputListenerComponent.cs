/// <summary>
/// Subscribers to UI input.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class UIInputListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IUIInputListener> value;
}
