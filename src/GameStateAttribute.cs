/*
 * Marks component classes as belonging to the context named GameState.
 */
using Entitas.CodeGeneration.Attributes;

public sealed class GameStateAttribute : ContextAttribute {

	public GameStateAttribute() : base("GameState") {
	}
}
