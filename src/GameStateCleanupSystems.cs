/// <summary>
/// Bundles the game-state cleanup systems; here only the one that destroys entities marked
/// Destroyed.
/// </summary>
public sealed class GameStateCleanupSystems : Feature {

	public GameStateCleanupSystems(Contexts contexts) {
		Add(new DestroyDestroyedGameStateSystem(contexts));
	}
}
