public sealed partial class FrameworkEntity : Entitas.Entity {
    /// <summary>
    /// Casts whatever sits in slot BehaviorTreeControllerPool (0) back to its type. The Entitas
    /// GetComponent call fails when that slot is empty, so test hasBehaviorTreeControllerPool first
    /// wherever presence is not certain.
    /// </summary>
    public BehaviorTreeControllerPoolComponent behaviorTreeControllerPool { get { return (BehaviorTreeControllerPoolComponent)GetComponent(FrameworkComponentsLookup.BehaviorTreeControllerPool); } }
    public bool hasBehaviorTreeControllerPool { get { return HasComponent(FrameworkComponentsLookup.BehaviorTreeControllerPool); } }

    /// <summary>
    /// Gets an instance for slot 0 through CreateComponent, which reuses one previously returned to
    /// that slot's pool when available and creates one otherwise. It sets both fields, then
    /// attaches the instance. AddComponent fails if the entity already holds this component, so use
    /// ReplaceBehaviorTreeControllerPool when it may already be present.
    /// </summary>
    public void AddBehaviorTreeControllerPool(BehaviorDesigner.Runtime.ExternalBehavior newExternalBehavior, BehaviorTreeControllerPool newPool) {
        var index = FrameworkComponentsLookup.BehaviorTreeControllerPool;
        var component = (BehaviorTreeControllerPoolComponent)CreateComponent(index, typeof(BehaviorTreeControllerPoolComponent));
        // Both fields are written every time because a pooled instance still carries whatever its
        // earlier owner left in it.
        component.externalBehavior = newExternalBehavior;
        component.pool = newPool;
        // Attaching only after the fields are set means handlers of the entity's add event already
        // see the final externalBehavior and pool.
        AddComponent(index, component);
    }

    /// <summary>
    /// Builds a new component rather than editing the stored one, so ReplaceComponent can raise the
    /// replace event; assigning to behaviorTreeControllerPool's fields directly would change the
    /// data with no notification. Unlike the Add method, this also works when the component is
    /// absent, in which case it is added.
    /// </summary>
    public void ReplaceBehaviorTreeControllerPool(BehaviorDesigner.Runtime.ExternalBehavior newExternalBehavior, BehaviorTreeControllerPool newPool) {
        var index = FrameworkComponentsLookup.BehaviorTreeControllerPool;
        var component = (BehaviorTreeControllerPoolComponent)CreateComponent(index, typeof(BehaviorTreeControllerPoolComponent));
        component.externalBehavior = newExternalBehavior;
        component.pool = newPool;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails when the component is absent. The detached instance goes back to the slot's pool,
    /// which later CreateComponent calls draw from.
    /// </summary>
    public void RemoveBehaviorTreeControllerPool() {
        RemoveComponent(FrameworkComponentsLookup.BehaviorTreeControllerPool);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// The service reference lives in the wrapper's value field, so callers read
    /// cameraService.value; the getter itself fails when slot 1 is empty.
    /// </summary>
    public CameraServiceComponent cameraService { get { return (CameraServiceComponent)GetComponent(FrameworkComponentsLookup.CameraService); } }
    public bool hasCameraService { get { return HasComponent(FrameworkComponentsLookup.CameraService); } }

    /// <summary>
    /// Slot 1 holds one service reference, so a second call fails; swap a running service with
    /// ReplaceCameraService instead.
    /// </summary>
    public void AddCameraService(ICameraService newValue) {
        var index = FrameworkComponentsLookup.CameraService;
        var component = (CameraServiceComponent)CreateComponent(index, typeof(CameraServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Installs newValue through a fresh component so that replace-event handlers learn of the
    /// change. Nothing here checks newValue, so null is stored as given.
    /// </summary>
    public void ReplaceCameraService(ICameraService newValue) {
        var index = FrameworkComponentsLookup.CameraService;
        var component = (CameraServiceComponent)CreateComponent(index, typeof(CameraServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// After this, cameraService cannot be read until a service is attached again.
    /// </summary>
    public void RemoveCameraService() {
        RemoveComponent(FrameworkComponentsLookup.CameraService);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 2 carries the shake preset in its preset field.
    /// </summary>
    public CameraShakeCommandComponent cameraShakeCommand { get { return (CameraShakeCommandComponent)GetComponent(FrameworkComponentsLookup.CameraShakeCommand); } }
    public bool hasCameraShakeCommand { get { return HasComponent(FrameworkComponentsLookup.CameraShakeCommand); } }

    /// <summary>
    /// Attaches a component holding newPreset. If one is still attached, a second Add fails, so
    /// issuing another shake before the first is taken off needs ReplaceCameraShakeCommand.
    /// </summary>
    public void AddCameraShakeCommand(Com.LuisPedroFonseca.ProCamera2D.ShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraShakeCommand;
        var component = (CameraShakeCommandComponent)CreateComponent(index, typeof(CameraShakeCommandComponent));
        component.preset = newPreset;
        AddComponent(index, component);
    }

    /// <summary>
    /// Overwrites a preset that is still attached, or attaches one when none is present.
    /// </summary>
    public void ReplaceCameraShakeCommand(Com.LuisPedroFonseca.ProCamera2D.ShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraShakeCommand;
        var component = (CameraShakeCommandComponent)CreateComponent(index, typeof(CameraShakeCommandComponent));
        component.preset = newPreset;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails if no shake command is attached.
    /// </summary>
    public void RemoveCameraShakeCommand() {
        RemoveComponent(FrameworkComponentsLookup.CameraShakeCommand);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 3 carries the constant-shake preset in preset.
    /// </summary>
    public CameraStartConstantShakeCommmandComponent cameraStartConstantShakeCommmand { get { return (CameraStartConstantShakeCommmandComponent)GetComponent(FrameworkComponentsLookup.CameraStartConstantShakeCommmand); } }
    public bool hasCameraStartConstantShakeCommmand { get { return HasComponent(FrameworkComponentsLookup.CameraStartConstantShakeCommmand); } }

    /// <summary>
    /// Fails when slot 3 is already filled; the preset is stored by reference as passed.
    /// </summary>
    public void AddCameraStartConstantShakeCommmand(Com.LuisPedroFonseca.ProCamera2D.ConstantShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraStartConstantShakeCommmand;
        var component = (CameraStartConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStartConstantShakeCommmandComponent));
        component.preset = newPreset;
        AddComponent(index, component);
    }

    /// <summary>
    /// A fresh component replaces the stored one even if newPreset is the same object, so a replace
    /// event is still raised.
    /// </summary>
    public void ReplaceCameraStartConstantShakeCommmand(Com.LuisPedroFonseca.ProCamera2D.ConstantShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraStartConstantShakeCommmand;
        var component = (CameraStartConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStartConstantShakeCommmandComponent));
        component.preset = newPreset;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraStartConstantShakeCommmand() {
        RemoveComponent(FrameworkComponentsLookup.CameraStartConstantShakeCommmand);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 4 holds a single float, duration, and no preset.
    /// </summary>
    public CameraStopConstantShakeCommmandComponent cameraStopConstantShakeCommmand { get { return (CameraStopConstantShakeCommmandComponent)GetComponent(FrameworkComponentsLookup.CameraStopConstantShakeCommmand); } }
    public bool hasCameraStopConstantShakeCommmand { get { return HasComponent(FrameworkComponentsLookup.CameraStopConstantShakeCommmand); } }

    /// <summary>
    /// Stores newDuration as given; no range check is made, so zero or negative values reach
    /// whatever reads this component unchanged.
    /// </summary>
    public void AddCameraStopConstantShakeCommmand(float newDuration) {
        var index = FrameworkComponentsLookup.CameraStopConstantShakeCommmand;
        var component = (CameraStopConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStopConstantShakeCommmandComponent));
        component.duration = newDuration;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing with an equal duration still builds a new component and raises the replace event,
    /// since nothing here compares old and new values.
    /// </summary>
    public void ReplaceCameraStopConstantShakeCommmand(float newDuration) {
        var index = FrameworkComponentsLookup.CameraStopConstantShakeCommmand;
        var component = (CameraStopConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStopConstantShakeCommmandComponent));
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches slot 4 and returns its instance to the pool; fails when absent.
    /// </summary>
    public void RemoveCameraStopConstantShakeCommmand() {
        RemoveComponent(FrameworkComponentsLookup.CameraStopConstantShakeCommmand);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 5 wraps one camera transition data object in value.
    /// </summary>
    public CameraTransitionDataComponent cameraTransitionData { get { return (CameraTransitionDataComponent)GetComponent(FrameworkComponentsLookup.CameraTransitionData); } }
    public bool hasCameraTransitionData { get { return HasComponent(FrameworkComponentsLookup.CameraTransitionData); } }

    /// <summary>
    /// The data object is stored by reference, so later edits to it through other references show
    /// up here without any event.
    /// </summary>
    public void AddCameraTransitionData(CatQuest.Data.CameraTransitionData newValue) {
        var index = FrameworkComponentsLookup.CameraTransitionData;
        var component = (CameraTransitionDataComponent)CreateComponent(index, typeof(CameraTransitionDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Use this when the entity may already hold slot 5; it adds when absent and replaces when
    /// present.
    /// </summary>
    public void ReplaceCameraTransitionData(CatQuest.Data.CameraTransitionData newValue) {
        var index = FrameworkComponentsLookup.CameraTransitionData;
        var component = (CameraTransitionDataComponent)CreateComponent(index, typeof(CameraTransitionDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraTransitionData() {
        RemoveComponent(FrameworkComponentsLookup.CameraTransitionData);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 6 holds a Features object in value.
    /// </summary>
    public FeaturesComponent features { get { return (FeaturesComponent)GetComponent(FrameworkComponentsLookup.Features); } }
    public bool hasFeatures { get { return HasComponent(FrameworkComponentsLookup.Features); } }

    /// <summary>
    /// Fails if the entity already has a Features component.
    /// </summary>
    public void AddFeatures(Features newValue) {
        var index = FrameworkComponentsLookup.Features;
        var component = (FeaturesComponent)CreateComponent(index, typeof(FeaturesComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The previous FeaturesComponent returns to the pool and may later be handed out by
    /// CreateComponent again, with its value overwritten.
    /// </summary>
    public void ReplaceFeatures(Features newValue) {
        var index = FrameworkComponentsLookup.Features;
        var component = (FeaturesComponent)CreateComponent(index, typeof(FeaturesComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFeatures() {
        RemoveComponent(FrameworkComponentsLookup.Features);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 7 holds the file system service in value.
    /// </summary>
    public FileSystemServiceComponent fileSystemService { get { return (FileSystemServiceComponent)GetComponent(FrameworkComponentsLookup.FileSystemService); } }
    public bool hasFileSystemService { get { return HasComponent(FrameworkComponentsLookup.FileSystemService); } }

    /// <summary>
    /// A second Add on the same entity fails; swap implementations with ReplaceFileSystemService.
    /// </summary>
    public void AddFileSystemService(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        var index = FrameworkComponentsLookup.FileSystemService;
        var component = (FileSystemServiceComponent)CreateComponent(index, typeof(FileSystemServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFileSystemService(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        var index = FrameworkComponentsLookup.FileSystemService;
        var component = (FileSystemServiceComponent)CreateComponent(index, typeof(FileSystemServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails when no file system service is attached.
    /// </summary>
    public void RemoveFileSystemService() {
        RemoveComponent(FrameworkComponentsLookup.FileSystemService);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 8 holds the game object pool service in value.
    /// </summary>
    public GameObjectPoolServiceComponent gameObjectPoolService { get { return (GameObjectPoolServiceComponent)GetComponent(FrameworkComponentsLookup.GameObjectPoolService); } }
    public bool hasGameObjectPoolService { get { return HasComponent(FrameworkComponentsLookup.GameObjectPoolService); } }

    /// <summary>
    /// Attaches the service reference; fails if slot 8 is filled.
    /// </summary>
    public void AddGameObjectPoolService(IGameObjectPoolService newValue) {
        var index = FrameworkComponentsLookup.GameObjectPoolService;
        var component = (GameObjectPoolServiceComponent)CreateComponent(index, typeof(GameObjectPoolServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the service or attaches it when absent, raising the matching entity event either
    /// way.
    /// </summary>
    public void ReplaceGameObjectPoolService(IGameObjectPoolService newValue) {
        var index = FrameworkComponentsLookup.GameObjectPoolService;
        var component = (GameObjectPoolServiceComponent)CreateComponent(index, typeof(GameObjectPoolServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameObjectPoolService() {
        RemoveComponent(FrameworkComponentsLookup.GameObjectPoolService);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 9 holds the particle system service in value.
    /// </summary>
    public ParticleSystemServiceComponent particleSystemService { get { return (ParticleSystemServiceComponent)GetComponent(FrameworkComponentsLookup.ParticleSystemService); } }
    public bool hasParticleSystemService { get { return HasComponent(FrameworkComponentsLookup.ParticleSystemService); } }

    /// <summary>
    /// Fails when slot 9 is already filled.
    /// </summary>
    public void AddParticleSystemService(IParticleSystemService newValue) {
        var index = FrameworkComponentsLookup.ParticleSystemService;
        var component = (ParticleSystemServiceComponent)CreateComponent(index, typeof(ParticleSystemServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceParticleSystemService(IParticleSystemService newValue) {
        var index = FrameworkComponentsLookup.ParticleSystemService;
        var component = (ParticleSystemServiceComponent)CreateComponent(index, typeof(ParticleSystemServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveParticleSystemService() {
        RemoveComponent(FrameworkComponentsLookup.ParticleSystemService);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 10 carries a particle system preset in preset.
    /// </summary>
    public PlayParticleSystemPresetCommandComponent playParticleSystemPresetCommand { get { return (PlayParticleSystemPresetCommandComponent)GetComponent(FrameworkComponentsLookup.PlayParticleSystemPresetCommand); } }
    public bool hasPlayParticleSystemPresetCommand { get { return HasComponent(FrameworkComponentsLookup.PlayParticleSystemPresetCommand); } }

    /// <summary>
    /// Attaching a second preset while one is still present fails;
    /// ReplacePlayParticleSystemPresetCommand overwrites instead.
    /// </summary>
    public void AddPlayParticleSystemPresetCommand(CatQuest.Data.ParticleSystemPreset newPreset) {
        var index = FrameworkComponentsLookup.PlayParticleSystemPresetCommand;
        var component = (PlayParticleSystemPresetCommandComponent)CreateComponent(index, typeof(PlayParticleSystemPresetCommandComponent));
        component.preset = newPreset;
        AddComponent(index, component);
    }

    public void ReplacePlayParticleSystemPresetCommand(CatQuest.Data.ParticleSystemPreset newPreset) {
        var index = FrameworkComponentsLookup.PlayParticleSystemPresetCommand;
        var component = (PlayParticleSystemPresetCommandComponent)CreateComponent(index, typeof(PlayParticleSystemPresetCommandComponent));
        component.preset = newPreset;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails if no preset command is attached.
    /// </summary>
    public void RemovePlayParticleSystemPresetCommand() {
        RemoveComponent(FrameworkComponentsLookup.PlayParticleSystemPresetCommand);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 11 holds a SavedSettings object in value; the getter fails when it is missing.
    /// </summary>
    public SavedSettingsComponent savedSettings { get { return (SavedSettingsComponent)GetComponent(FrameworkComponentsLookup.SavedSettings); } }
    public bool hasSavedSettings { get { return HasComponent(FrameworkComponentsLookup.SavedSettings); } }

    /// <summary>
    /// Stores the settings object by reference; edits to it later raise no event unless
    /// ReplaceSavedSettings is called.
    /// </summary>
    public void AddSavedSettings(SavedSettings newValue) {
        var index = FrameworkComponentsLookup.SavedSettings;
        var component = (SavedSettingsComponent)CreateComponent(index, typeof(SavedSettingsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Passing the same object already held still counts as a replacement, because a new wrapper
    /// component is created around it.
    /// </summary>
    public void ReplaceSavedSettings(SavedSettings newValue) {
        var index = FrameworkComponentsLookup.SavedSettings;
        var component = (SavedSettingsComponent)CreateComponent(index, typeof(SavedSettingsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSavedSettings() {
        RemoveComponent(FrameworkComponentsLookup.SavedSettings);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 12 carries three fields: sceneCommand, sceneData and cameraTransitionData. Both Add and
    /// Replace set all three.
    /// </summary>
    public SceneCommandComponent sceneCommand { get { return (SceneCommandComponent)GetComponent(FrameworkComponentsLookup.SceneCommand); } }
    public bool hasSceneCommand { get { return HasComponent(FrameworkComponentsLookup.SceneCommand); } }

    /// <summary>
    /// All three fields are written even when a caller has nothing for one of them, so passing null
    /// stores null instead of leaving a value from a pooled instance.
    /// </summary>
    public void AddSceneCommand(SceneCommand newSceneCommand, CatQuest.Data.SceneData newSceneData, CatQuest.Data.CameraTransitionData newCameraTransitionData) {
        var index = FrameworkComponentsLookup.SceneCommand;
        var component = (SceneCommandComponent)CreateComponent(index, typeof(SceneCommandComponent));
        component.sceneCommand = newSceneCommand;
        component.sceneData = newSceneData;
        component.cameraTransitionData = newCameraTransitionData;
        AddComponent(index, component);
    }

    /// <summary>
    /// Changes the three fields together; to alter one, pass the current values of the other two
    /// read from sceneCommand.
    /// </summary>
    public void ReplaceSceneCommand(SceneCommand newSceneCommand, CatQuest.Data.SceneData newSceneData, CatQuest.Data.CameraTransitionData newCameraTransitionData) {
        var index = FrameworkComponentsLookup.SceneCommand;
        var component = (SceneCommandComponent)CreateComponent(index, typeof(SceneCommandComponent));
        component.sceneCommand = newSceneCommand;
        component.sceneData = newSceneData;
        component.cameraTransitionData = newCameraTransitionData;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails if no scene command is attached; the instance goes back to the pool with its last
    /// field values still set until reused.
    /// </summary>
    public void RemoveSceneCommand() {
        RemoveComponent(FrameworkComponentsLookup.SceneCommand);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 13 holds the scene management service in value.
    /// </summary>
    public SceneManagementServiceComponent sceneManagementService { get { return (SceneManagementServiceComponent)GetComponent(FrameworkComponentsLookup.SceneManagementService); } }
    public bool hasSceneManagementService { get { return HasComponent(FrameworkComponentsLookup.SceneManagementService); } }

    /// <summary>
    /// Fails if slot 13 is already filled.
    /// </summary>
    public void AddSceneManagementService(ISceneManagementService newValue) {
        var index = FrameworkComponentsLookup.SceneManagementService;
        var component = (SceneManagementServiceComponent)CreateComponent(index, typeof(SceneManagementServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneManagementService(ISceneManagementService newValue) {
        var index = FrameworkComponentsLookup.SceneManagementService;
        var component = (SceneManagementServiceComponent)CreateComponent(index, typeof(SceneManagementServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneManagementService() {
        RemoveComponent(FrameworkComponentsLookup.SceneManagementService);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 14 holds only progress, a float.
    /// </summary>
    public SceneTransitionComponent sceneTransition { get { return (SceneTransitionComponent)GetComponent(FrameworkComponentsLookup.SceneTransition); } }
    public bool hasSceneTransition { get { return HasComponent(FrameworkComponentsLookup.SceneTransition); } }

    /// <summary>
    /// Stores newProgress unchecked; nothing here clamps it to any range.
    /// </summary>
    public void AddSceneTransition(float newProgress) {
        var index = FrameworkComponentsLookup.SceneTransition;
        var component = (SceneTransitionComponent)CreateComponent(index, typeof(SceneTransitionComponent));
        component.progress = newProgress;
        AddComponent(index, component);
    }

    /// <summary>
    /// Each update builds a new component and returns the previous one to the pool instead of
    /// writing progress in place, so every step raises a replace event. For example, three updates
    /// 0.25, 0.5 and 1 raise three events.
    /// </summary>
    public void ReplaceSceneTransition(float newProgress) {
        var index = FrameworkComponentsLookup.SceneTransition;
        var component = (SceneTransitionComponent)CreateComponent(index, typeof(SceneTransitionComponent));
        component.progress = newProgress;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails when slot 14 is empty.
    /// </summary>
    public void RemoveSceneTransition() {
        RemoveComponent(FrameworkComponentsLookup.SceneTransition);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 15 holds the time service in value.
    /// </summary>
    public TimeServiceComponent timeService { get { return (TimeServiceComponent)GetComponent(FrameworkComponentsLookup.TimeService); } }
    public bool hasTimeService { get { return HasComponent(FrameworkComponentsLookup.TimeService); } }

    /// <summary>
    /// Fails if slot 15 is already filled; use ReplaceTimeService to swap services.
    /// </summary>
    public void AddTimeService(ITimeService newValue) {
        var index = FrameworkComponentsLookup.TimeService;
        var component = (TimeServiceComponent)CreateComponent(index, typeof(TimeServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTimeService(ITimeService newValue) {
        var index = FrameworkComponentsLookup.TimeService;
        var component = (TimeServiceComponent)CreateComponent(index, typeof(TimeServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTimeService() {
        RemoveComponent(FrameworkComponentsLookup.TimeService);
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Shared by every FrameworkEntity as the fallback instance for slot 16. Nothing is written to
    /// it here, so the same object can be attached to many entities at once.
    /// </summary>
    static readonly TransitionEnterEndedComponent transitionEnterEndedComponent = new TransitionEnterEndedComponent();

    /// <summary>
    /// Presents slot 16 as a boolean: true means a component is attached, false means none is.
    /// </summary>
    public bool isTransitionEnterEnded {
        get { return HasComponent(FrameworkComponentsLookup.TransitionEnterEnded); }
        set {
            // Compares with the current state first because AddComponent fails on an entity that
            // already has the component and RemoveComponent fails on one that lacks it. With this
            // check, setting true twice, or false on an entity without the flag, does nothing.
            if (value != isTransitionEnterEnded) {
                var index = FrameworkComponentsLookup.TransitionEnterEnded;
                if (value) {
                    // Prefers an instance previously returned to slot 16's pool and falls back to
                    // the shared static instance only when that pool is empty. With an empty pool
                    // (Count 0), the static instance is attached.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionEnterEndedComponent;

                    AddComponent(index, component);
                } else {
                    // The removed instance goes into slot 16's pool, so the next set to true on
                    // this entity pops it back rather than using the static one.
                    RemoveComponent(index);
                }
            }
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 17 holds a List of listeners in value. The list is stored by reference, so changes made
    /// through another reference alter the component without raising any event.
    /// </summary>
    public TransitionEnterEndedListenerComponent transitionEnterEndedListener { get { return (TransitionEnterEndedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionEnterEndedListener); } }
    public bool hasTransitionEnterEndedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionEnterEndedListener); } }

    /// <summary>
    /// Attaches the given list as is; it is not copied, and the caller keeps sharing it.
    /// </summary>
    public void AddTransitionEnterEndedListener(System.Collections.Generic.List<ITransitionEnterEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterEndedListener;
        var component = (TransitionEnterEndedListenerComponent)CreateComponent(index, typeof(TransitionEnterEndedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTransitionEnterEndedListener(System.Collections.Generic.List<ITransitionEnterEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterEndedListener;
        var component = (TransitionEnterEndedListenerComponent)CreateComponent(index, typeof(TransitionEnterEndedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionEnterEndedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionEnterEndedListener);
    }

    /// <summary>
    /// Appends one listener, creating an empty list first when the component is absent. It then
    /// uses Replace rather than Add, which works whether or not the component exists and raises a
    /// replace event either way. List.Add does not check for duplicates, so adding the same
    /// listener twice stores it twice.
    /// </summary>
    public void AddTransitionEnterEndedListener(ITransitionEnterEndedListener value) {
        var listeners = hasTransitionEnterEndedListener ? transitionEnterEndedListener.value : new System.Collections.Generic.List<ITransitionEnterEndedListener>();
        listeners.Add(value);
        ReplaceTransitionEnterEndedListener(listeners);
    }

    /// <summary>
    /// Requires the component to be present, since transitionEnterEndedListener is read without a
    /// check. List.Remove drops only the first match and leaves the list unchanged when value is
    /// not in it. With removeComponentWhenEmpty true, removing the last listener (count 1 to 0)
    /// detaches the component; with false, the component stays attached holding an empty list.
    /// </summary>
    public void RemoveTransitionEnterEndedListener(ITransitionEnterEndedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = transitionEnterEndedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionEnterEndedListener();
        } else {
            // Also reached when value was not found, so a replace event fires even though the list
            // did not change.
            ReplaceTransitionEnterEndedListener(listeners);
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Fallback instance for slot 18, used like the other flag instances only when that slot's pool
    /// is empty.
    /// </summary>
    static readonly TransitionEnterStartedComponent transitionEnterStartedComponent = new TransitionEnterStartedComponent();

    public bool isTransitionEnterStarted {
        get { return HasComponent(FrameworkComponentsLookup.TransitionEnterStarted); }
        set {
            // Setting the value the entity already has is a no-op, which keeps Add and Remove from
            // being called in a state where they fail.
            if (value != isTransitionEnterStarted) {
                var index = FrameworkComponentsLookup.TransitionEnterStarted;
                if (value) {
                    // A pooled instance is taken first; the static one is attached only when Count
                    // is 0.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionEnterStartedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 19 holds the list of enter-started listeners; it is the same List object across
    /// replacements made by the single-listener Add and Remove below.
    /// </summary>
    public TransitionEnterStartedListenerComponent transitionEnterStartedListener { get { return (TransitionEnterStartedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionEnterStartedListener); } }
    public bool hasTransitionEnterStartedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionEnterStartedListener); } }

    public void AddTransitionEnterStartedListener(System.Collections.Generic.List<ITransitionEnterStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterStartedListener;
        var component = (TransitionEnterStartedListenerComponent)CreateComponent(index, typeof(TransitionEnterStartedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTransitionEnterStartedListener(System.Collections.Generic.List<ITransitionEnterStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterStartedListener;
        var component = (TransitionEnterStartedListenerComponent)CreateComponent(index, typeof(TransitionEnterStartedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionEnterStartedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionEnterStartedListener);
    }

    /// <summary>
    /// When slot 19 is empty, the new list starts with just this listener. For example, two calls
    /// with different listeners leave a list of Count 2, and each call raises a replace event.
    /// </summary>
    public void AddTransitionEnterStartedListener(ITransitionEnterStartedListener value) {
        var listeners = hasTransitionEnterStartedListener ? transitionEnterStartedListener.value : new System.Collections.Generic.List<ITransitionEnterStartedListener>();
        listeners.Add(value);
        ReplaceTransitionEnterStartedListener(listeners);
    }

    /// <summary>
    /// Fails if slot 19 is empty. Removing a listener that was added twice takes out one copy, so
    /// Count goes from 2 to 1 and the component stays attached.
    /// </summary>
    public void RemoveTransitionEnterStartedListener(ITransitionEnterStartedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = transitionEnterStartedListener.value;
        listeners.Remove(value);
        // Both conditions must hold to detach: the flag left at its default of true and an empty
        // list after the removal.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionEnterStartedListener();
        } else {
            ReplaceTransitionEnterStartedListener(listeners);
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Fallback instance for slot 20, shared in the same way as the other flag instances.
    /// </summary>
    static readonly TransitionExitEndedComponent transitionExitEndedComponent = new TransitionExitEndedComponent();

    /// <summary>
    /// True exactly when slot 20 holds a component, whichever instance that is.
    /// </summary>
    public bool isTransitionExitEnded {
        get { return HasComponent(FrameworkComponentsLookup.TransitionExitEnded); }
        set {
            if (value != isTransitionExitEnded) {
                var index = FrameworkComponentsLookup.TransitionExitEnded;
                if (value) {
                    // Pool first, static instance second; the instance chosen does not affect the
                    // boolean this property reports.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionExitEndedComponent;

                    AddComponent(index, component);
                } else {
                    // Only reached when the flag is currently set, so RemoveComponent has a
                    // component to remove.
                    RemoveComponent(index);
                }
            }
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 21 holds the list of exit-ended listeners.
    /// </summary>
    public TransitionExitEndedListenerComponent transitionExitEndedListener { get { return (TransitionExitEndedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionExitEndedListener); } }
    public bool hasTransitionExitEndedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionExitEndedListener); } }

    /// <summary>
    /// Stores the list reference itself; passing the same list to another entity makes both share
    /// it.
    /// </summary>
    public void AddTransitionExitEndedListener(System.Collections.Generic.List<ITransitionExitEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitEndedListener;
        var component = (TransitionExitEndedListenerComponent)CreateComponent(index, typeof(TransitionExitEndedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTransitionExitEndedListener(System.Collections.Generic.List<ITransitionExitEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitEndedListener;
        var component = (TransitionExitEndedListenerComponent)CreateComponent(index, typeof(TransitionExitEndedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionExitEndedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionExitEndedListener);
    }

    /// <summary>
    /// Creates the list on first use, then replaces the component so the slot is filled whether or
    /// not it existed. Duplicate listeners are kept.
    /// </summary>
    public void AddTransitionExitEndedListener(ITransitionExitEndedListener value) {
        var listeners = hasTransitionExitEndedListener ? transitionExitEndedListener.value : new System.Collections.Generic.List<ITransitionExitEndedListener>();
        listeners.Add(value);
        ReplaceTransitionExitEndedListener(listeners);
    }

    /// <summary>
    /// Reads slot 21 without a check, so the component must be attached. Passing false for
    /// removeComponentWhenEmpty keeps an empty list attached; a later single-listener Add then
    /// reuses that list instead of creating one.
    /// </summary>
    public void RemoveTransitionExitEndedListener(ITransitionExitEndedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = transitionExitEndedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionExitEndedListener();
        } else {
            // Runs for any removal that does not empty the list under the default setting,
            // including a removal that found nothing.
            ReplaceTransitionExitEndedListener(listeners);
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Fallback instance for slot 22; used only when that slot's pool has nothing to hand back.
    /// </summary>
    static readonly TransitionExitStartedComponent transitionExitStartedComponent = new TransitionExitStartedComponent();

    public bool isTransitionExitStarted {
        get { return HasComponent(FrameworkComponentsLookup.TransitionExitStarted); }
        set {
            // The guard makes repeated sets with the same value do nothing, so Add and Remove are
            // each called only when they can succeed.
            if (value != isTransitionExitStarted) {
                var index = FrameworkComponentsLookup.TransitionExitStarted;
                if (value) {
                    // The pool is per slot, so only instances previously removed from slot 22 are
                    // popped here.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionExitStartedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
public partial class FrameworkEntity {
    /// <summary>
    /// Slot 23, the last index, holds the list of exit-started listeners.
    /// </summary>
    public TransitionExitStartedListenerComponent transitionExitStartedListener { get { return (TransitionExitStartedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionExitStartedListener); } }
    public bool hasTransitionExitStartedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionExitStartedListener); } }

    public void AddTransitionExitStartedListener(System.Collections.Generic.List<ITransitionExitStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitStartedListener;
        var component = (TransitionExitStartedListenerComponent)CreateComponent(index, typeof(TransitionExitStartedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Wraps the given list in a new component and raises the replace event; the single-listener
    /// methods below route every change through here.
    /// </summary>
    public void ReplaceTransitionExitStartedListener(System.Collections.Generic.List<ITransitionExitStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitStartedListener;
        var component = (TransitionExitStartedListenerComponent)CreateComponent(index, typeof(TransitionExitStartedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionExitStartedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionExitStartedListener);
    }

    /// <summary>
    /// For example, calling this on an entity without slot 23 creates a list of Count 1 and
    /// attaches it through Replace.
    /// </summary>
    public void AddTransitionExitStartedListener(ITransitionExitStartedListener value) {
        var listeners = hasTransitionExitStartedListener ? transitionExitStartedListener.value : new System.Collections.Generic.List<ITransitionExitStartedListener>();
        listeners.Add(value);
        ReplaceTransitionExitStartedListener(listeners);
    }

    /// <summary>
    /// Requires slot 23 to be filled. List.Remove removes the first match only; with the default
    /// flag, removing the sole listener detaches the component, and any later call fails until a
    /// listener is added again.
    /// </summary>
    public void RemoveTransitionExitStartedListener(ITransitionExitStartedListener value, bool removeComponentWhenEmpty = true) {
        var listeners = transitionExitStartedListener.value;
        listeners.Remove(value);
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionExitStartedListener();
        } else {
            // Keeps the component attached with the updated list and raises a replace event for
            // it.
            ReplaceTransitionExitStartedListener(listeners);
        }
    }
}
