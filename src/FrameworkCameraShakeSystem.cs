/*
 * Passes each new CameraShakeCommand preset to the camera service, which is looked up in
 * Initialize, so it must be registered on the framework context before systems initialize.
 */
using System.Collections.Generic;
using Entitas;

public class FrameworkCameraShakeSystem : ReactiveSystem<FrameworkEntity>, IInitializeSystem {

    FrameworkContext frameworkContext;
    ICameraService cameraService;

    public FrameworkCameraShakeSystem(Contexts contexts) : base(contexts.framework) {
        this.frameworkContext = contexts.framework;
    }

    public void Initialize() {
        cameraService = frameworkContext.cameraService.value;
    }
    
    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var entity in entities) {
            cameraService.Shake(entity.cameraShakeCommand.preset);
        }
    }

    /// <summary>
    /// Skips entities that lost the command after being collected.
    /// </summary>
    protected override bool Filter(FrameworkEntity entity) {
        return entity.hasCameraShakeCommand;
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher.CameraShakeCommand);
    }
}
