/// <summary>
/// Holds the IHUDVisibleListener list an entity notifies; excluded from Entitas generation.
/// </summary>
[Entitas.CodeGeneration.Attributes.DontGenerate(false)]
public sealed class HUDVisibleListenerComponent : Entitas.IComponent
{
    public System.Collections.Generic.List<IHUDVisibleListener> value;
}
