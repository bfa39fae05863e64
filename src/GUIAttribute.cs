/*
 * Marks component classes as belonging to the context named GUI.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class GUIAttribute : ContextAttribute {

	public GUIAttribute() : base("GUI") {
	}
}
