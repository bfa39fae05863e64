/// <summary>
/// Holds the IQuestControllerStartedRemovedListener list an entity notifies; excluded from Entitas
/// code generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class QuestControllerStartedRemovedListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IQuestControllerStartedRemovedListener> value;
}
