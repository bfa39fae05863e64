/// <summary>
/// Holds the IQuestCompletedListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class QuestCompletedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IQuestCompletedListener> value;
}
