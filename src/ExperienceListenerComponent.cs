/// <summary>
/// Holds the IExperienceListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class ExperienceListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IExperienceListener> value;
}
