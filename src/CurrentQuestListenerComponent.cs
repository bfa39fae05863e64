/// <summary>
/// Holds the ICurrentQuestListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class CurrentQuestListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ICurrentQuestListener> value;
}
