/// <summary>
/// Holds the ILevelListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class LevelListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<ILevelListener> value;
}
