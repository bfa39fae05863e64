/// <summary>
/// Entitas context attribute that registers the "WorldGrid" context.
/// </summary>
public sealed class WorldGridAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute
{
    public WorldGridAttribute() : base("WorldGrid")
    {
    }
}
