/// <summary>
/// Supplies cached Entitas matchers for the framework context, one for each framework component and
/// each an all-of matcher on that single component index. It also has AllOf and AnyOf helpers that
/// pass straight to Entitas for combining matchers or indices. Each property builds its matcher on
/// first read and labels it with the lookup's component names. It then stores the matcher in its
/// static field and returns that same instance from then on. Systems and groups over framework
/// entities use these matchers to choose which entities they see.
/// </summary>
public sealed class FrameworkMatcher {

    /// <summary>
    /// Each static field caches one property's matcher. It stays null until that property is first
    /// read, then keeps the instance for as long as the type is loaded.
    /// </summary>
    static Entitas.IMatcher<FrameworkEntity> _matcherBehaviorTreeControllerPool;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraService;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraShakeCommand;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraStartConstantShakeCommmand;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraStopConstantShakeCommmand;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraTransitionData;
    static Entitas.IMatcher<FrameworkEntity> _matcherFeatures;
    static Entitas.IMatcher<FrameworkEntity> _matcherFileSystemService;
    static Entitas.IMatcher<FrameworkEntity> _matcherGameObjectPoolService;
    static Entitas.IMatcher<FrameworkEntity> _matcherParticleSystemService;
    static Entitas.IMatcher<FrameworkEntity> _matcherPlayParticleSystemPresetCommand;
    static Entitas.IMatcher<FrameworkEntity> _matcherSavedSettings;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneCommand;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneManagementService;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneTransition;
    static Entitas.IMatcher<FrameworkEntity> _matcherTimeService;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterEnded;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterEndedListener;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterStarted;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterStartedListener;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitEnded;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitEndedListener;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitStarted;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitStartedListener;

    /// <summary>
    /// Matches entities that hold every one of the given component indices, which come from
    /// FrameworkComponentsLookup. Unlike the properties below, each call returns a new matcher that
    /// is not cached.
    /// </summary>
    public static Entitas.IAllOfMatcher<FrameworkEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<FrameworkEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one that needs all of their components. For example,
    /// AllOf(TransitionEnterEnded, TransitionEnterEndedListener) needs both.
    /// </summary>
    public static Entitas.IAllOfMatcher<FrameworkEntity> AllOf(params Entitas.IMatcher<FrameworkEntity>[] matchers) {
        return Entitas.Matcher<FrameworkEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities that hold at least one of the given indices. As with AllOf, the result is
    /// not cached here.
    /// </summary>
    public static Entitas.IAnyOfMatcher<FrameworkEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<FrameworkEntity>.AnyOf(indices);
    }

    /// <summary>
    /// For example, AnyOf(TransitionEnterStarted, TransitionExitStarted) matches an entity that
    /// carries either transition flag.
    /// </summary>
    public static Entitas.IAnyOfMatcher<FrameworkEntity> AnyOf(params Entitas.IMatcher<FrameworkEntity>[] matchers) {
        return Entitas.Matcher<FrameworkEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Every property below repeats this pattern, so any change to how matchers are built has to be
    /// made in each one.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> BehaviorTreeControllerPool {
        get {
            // The null check means the first read builds the matcher and every later read returns
            // the cached one, so repeated reads allocate nothing.
            if (_matcherBehaviorTreeControllerPool == null) {
                // The cast reaches the concrete Matcher type, because componentNames is set there
                // and not on the IMatcher interface that the property returns.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.BehaviorTreeControllerPool);
                // With names attached, the matcher can print component names instead of bare
                // indices.
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                // The field is written only after the names are set, so a read that finds it
                // non-null gets a labeled matcher.
                _matcherBehaviorTreeControllerPool = matcher;
            }

            return _matcherBehaviorTreeControllerPool;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> CameraService {
        get {
            if (_matcherCameraService == null) {
                // An all-of matcher on one index matches any entity with that component, whatever
                // else it holds.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.CameraService);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherCameraService = matcher;
            }

            return _matcherCameraService;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> CameraShakeCommand {
        get {
            if (_matcherCameraShakeCommand == null) {
                // No index is written out here. Each comes from the lookup, so the matcher follows
                // whatever index the lookup gives when it is first built.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.CameraShakeCommand);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherCameraShakeCommand = matcher;
            }

            return _matcherCameraShakeCommand;
        }
    }

    /// <summary>
    /// The spelling with three m's is kept because it must match the lookup member of the same name
    /// that this property reads.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> CameraStartConstantShakeCommmand {
        get {
            if (_matcherCameraStartConstantShakeCommmand == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.CameraStartConstantShakeCommmand);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherCameraStartConstantShakeCommmand = matcher;
            }

            return _matcherCameraStartConstantShakeCommmand;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> CameraStopConstantShakeCommmand {
        get {
            if (_matcherCameraStopConstantShakeCommmand == null) {
                // The field, the property and the lookup member all share this spelling, so
                // renaming one means renaming all three.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.CameraStopConstantShakeCommmand);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherCameraStopConstantShakeCommmand = matcher;
            }

            return _matcherCameraStopConstantShakeCommmand;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> CameraTransitionData {
        get {
            if (_matcherCameraTransitionData == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.CameraTransitionData);
                // The matcher is given the lookup's whole names array, not just its own name.
                // Arrays are references, so all matchers share that one array.
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherCameraTransitionData = matcher;
            }

            return _matcherCameraTransitionData;
        }
    }

    /// <summary>
    /// Inside this class the name Features means this property, not the Features flags enum,
    /// because member lookup finds the property first.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> Features {
        get {
            if (_matcherFeatures == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.Features);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherFeatures = matcher;
            }

            return _matcherFeatures;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> FileSystemService {
        get {
            // The matcher keeps only component indices and no entities, so the cached instance
            // stays usable however the entities in the context change.
            if (_matcherFileSystemService == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.FileSystemService);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherFileSystemService = matcher;
            }

            return _matcherFileSystemService;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> GameObjectPoolService {
        get {
            if (_matcherGameObjectPoolService == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.GameObjectPoolService);
                // The cast to Matcher is needed for the label only. The cached field and the
                // returned value are typed as the interface.
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherGameObjectPoolService = matcher;
            }

            return _matcherGameObjectPoolService;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> ParticleSystemService {
        get {
            // A read before the first build leaves nothing half-done: the local is filled
            // completely before the field is assigned.
            if (_matcherParticleSystemService == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.ParticleSystemService);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherParticleSystemService = matcher;
            }

            return _matcherParticleSystemService;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> PlayParticleSystemPresetCommand {
        get {
            if (_matcherPlayParticleSystemPresetCommand == null) {
                // Command components such as this one are matched the same way as services. The
                // matcher does not tell them apart.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.PlayParticleSystemPresetCommand);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherPlayParticleSystemPresetCommand = matcher;
            }

            return _matcherPlayParticleSystemPresetCommand;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> SavedSettings {
        get {
            if (_matcherSavedSettings == null) {
                // Because the instance is cached, every caller of SavedSettings gets the very same
                // matcher object.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.SavedSettings);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherSavedSettings = matcher;
            }

            return _matcherSavedSettings;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> SceneCommand {
        get {
            if (_matcherSceneCommand == null) {
                // Matches entities with the scene command component. Combine it with other
                // matchers through AllOf or AnyOf to narrow or widen the match.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.SceneCommand);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherSceneCommand = matcher;
            }

            return _matcherSceneCommand;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> SceneManagementService {
        get {
            if (_matcherSceneManagementService == null) {
                // Each property builds its own matcher separately, so reading one property never
                // builds the others.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.SceneManagementService);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherSceneManagementService = matcher;
            }

            return _matcherSceneManagementService;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> SceneTransition {
        get {
            if (_matcherSceneTransition == null) {
                // The scene transition matcher is built and labeled exactly like the rest. Only
                // the lookup index differs.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.SceneTransition);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherSceneTransition = matcher;
            }

            return _matcherSceneTransition;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TimeService {
        get {
            if (_matcherTimeService == null) {
                // The time service matcher holds a single index. An entity that also has other
                // framework components still matches it.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TimeService);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTimeService = matcher;
            }

            return _matcherTimeService;
        }
    }

    /// <summary>
    /// Matches entities with the enter-ended component. Pair it with TransitionEnterEndedListener
    /// through AllOf to find entities that both carry the event and listen for it.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterEnded {
        get {
            if (_matcherTransitionEnterEnded == null) {
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionEnterEnded);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionEnterEnded = matcher;
            }

            return _matcherTransitionEnterEnded;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterEndedListener {
        get {
            if (_matcherTransitionEnterEndedListener == null) {
                // The listener component has its own index, separate from the event component's,
                // so the two matchers select different entities unless an entity holds both.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionEnterEndedListener);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionEnterEndedListener = matcher;
            }

            return _matcherTransitionEnterEndedListener;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterStarted {
        get {
            if (_matcherTransitionEnterStarted == null) {
                // The started and ended components of a transition are separate indices, so an
                // entity can match one of these matchers without matching the other.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionEnterStarted);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionEnterStarted = matcher;
            }

            return _matcherTransitionEnterStarted;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterStartedListener {
        get {
            if (_matcherTransitionEnterStartedListener == null) {
                // Like every matcher here, this one is labeled before it is stored, so it prints
                // with component names.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionEnterStartedListener);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionEnterStartedListener = matcher;
            }

            return _matcherTransitionEnterStartedListener;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionExitEnded {
        get {
            if (_matcherTransitionExitEnded == null) {
                // The exit-ended matcher follows the enter-ended one exactly and differs only in
                // the index it reads.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionExitEnded);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionExitEnded = matcher;
            }

            return _matcherTransitionExitEnded;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionExitEndedListener {
        get {
            if (_matcherTransitionExitEndedListener == null) {
                // Listener matchers are cached just like event matchers, with one static field
                // each.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionExitEndedListener);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionExitEndedListener = matcher;
            }

            return _matcherTransitionExitEndedListener;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionExitStarted {
        get {
            if (_matcherTransitionExitStarted == null) {
                // The exit-started index comes from the lookup. A change there changes which
                // entities this matcher selects.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionExitStarted);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionExitStarted = matcher;
            }

            return _matcherTransitionExitStarted;
        }
    }

    public static Entitas.IMatcher<FrameworkEntity> TransitionExitStartedListener {
        get {
            if (_matcherTransitionExitStartedListener == null) {
                // The last matcher in the class. It is built only when
                // TransitionExitStartedListener is first read.
                var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(FrameworkComponentsLookup.TransitionExitStartedListener);
                matcher.componentNames = FrameworkComponentsLookup.componentNames;
                _matcherTransitionExitStartedListener = matcher;
            }

            return _matcherTransitionExitStartedListener;
        }
    }
}
