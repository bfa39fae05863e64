/// <summary>
/// Marks a component as belonging to the context named "Input".
/// </summary>
public sealed class InputAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public InputAttribute() : base("Input") {
    }
}
