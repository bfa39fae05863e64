/// <summary>
/// Holds the IQuestControllerStartedListener list an entity notifies; excluded from Entitas
/// generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class QuestControllerStartedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IQuestControllerStartedListener> value;
}
