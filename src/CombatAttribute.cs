/// <summary>
/// Context attribute that assigns tagged components to the Combat context.
/// </summary>
public sealed class CombatAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {
    public CombatAttribute() : base("Combat") {
    }
}
