/// <summary>
/// Holds the IAnyInputSystemTypeListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class AnyInputSystemTypeListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IAnyInputSystemTypeListener> value;
}
