/// <summary>
/// Assigns each framework component a fixed integer index from 0 to 23, and keeps its display name
/// and its component type at the same position in two arrays. This lets an index, a name and a type
/// be turned into one another by plain array access. FrameworkEntity passes these constants to
/// every GetComponent, HasComponent, CreateComponent, AddComponent, ReplaceComponent and
/// RemoveComponent call, so components are reached by slot number rather than looked up by type.
/// The three tables must stay in step: a constant, its name and its type share one position.
/// </summary>
public static class FrameworkComponentsLookup {
	public const int BehaviorTreeControllerPool = 0;
	public const int CameraService = 1;
	public const int CameraShakeCommand = 2;
	public const int CameraStartConstantShakeCommmand = 3;
	public const int CameraStopConstantShakeCommmand = 4;
	public const int CameraTransitionData = 5;
	public const int Features = 6;
	public const int FileSystemService = 7;
	public const int GameObjectPoolService = 8;
	public const int ParticleSystemService = 9;
	public const int PlayParticleSystemPresetCommand = 10;
	public const int SavedSettings = 11;
	public const int SceneCommand = 12;
	public const int SceneManagementService = 13;
	public const int SceneTransition = 14;
	public const int TimeService = 15;
	public const int TransitionEnterEnded = 16;
	public const int TransitionEnterEndedListener = 17;
	public const int TransitionEnterStarted = 18;
	public const int TransitionEnterStartedListener = 19;
	public const int TransitionExitEnded = 20;
	public const int TransitionExitEndedListener = 21;
	public const int TransitionExitStarted = 22;
	public const int TransitionExitStartedListener = 23;

	/// <summary>
	/// One past the highest index (23), which equals the number of constants and the length of both
	/// arrays. Adding a component needs a new constant here, this count raised by one, and an entry
	/// at that same position in both arrays.
	/// </summary>
	public const int TotalComponents = 24;

	/// <summary>
	/// Indexed by the constants above, so componentNames[FrameworkComponentsLookup.Features] yields
	/// "Features". Reordering an entry makes an index report another component's name.
	/// </summary>
	public static readonly string[] componentNames = {
		"BehaviorTreeControllerPool",
		"CameraService",
		"CameraShakeCommand",
		"CameraStartConstantShakeCommmand",
		"CameraStopConstantShakeCommmand",
		"CameraTransitionData",
		"Features",
		"FileSystemService",
		"GameObjectPoolService",
		"ParticleSystemService",
		"PlayParticleSystemPresetCommand",
		"SavedSettings",
		"SceneCommand",
		"SceneManagementService",
		"SceneTransition",
		"TimeService",
		"TransitionEnterEnded",
		"TransitionEnterEndedListener",
		"TransitionEnterStarted",
		"TransitionEnterStartedListener",
		"TransitionExitEnded",
		"TransitionExitEndedListener",
		"TransitionExitStarted",
		"TransitionExitStartedListener"
	};

	/// <summary>
	/// Parallel to componentNames: position 8 here must be the type whose name sits at position 8
	/// there, or an index resolves to the wrong type.
	/// </summary>
	public static readonly System.Type[] componentTypes = {
		typeof(BehaviorTreeControllerPoolComponent),
		typeof(CameraServiceComponent),
		typeof(CameraShakeCommandComponent),
		typeof(CameraStartConstantShakeCommmandComponent),
		typeof(CameraStopConstantShakeCommmandComponent),
		typeof(CameraTransitionDataComponent),
		typeof(FeaturesComponent),
		typeof(FileSystemServiceComponent),
		typeof(GameObjectPoolServiceComponent),
		typeof(ParticleSystemServiceComponent),
		typeof(PlayParticleSystemPresetCommandComponent),
		typeof(SavedSettingsComponent),
		typeof(SceneCommandComponent),
		typeof(SceneManagementServiceComponent),
		typeof(SceneTransitionComponent),
		typeof(TimeServiceComponent),
		typeof(TransitionEnterEndedComponent),
		typeof(TransitionEnterEndedListenerComponent),
		typeof(TransitionEnterStartedComponent),
		typeof(TransitionEnterStartedListenerComponent),
		typeof(TransitionExitEndedComponent),
		typeof(TransitionExitEndedListenerComponent),
		typeof(TransitionExitStartedComponent),
		typeof(TransitionExitStartedListenerComponent)
	};
}
