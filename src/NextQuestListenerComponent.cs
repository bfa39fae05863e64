/// <summary>
/// Holds the INextQuestListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class NextQuestListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<INextQuestListener> value;
}
