/*
 * Forwards start and stop constant-shake commands on framework entities to the camera service. The
 * service is fetched in Initialize rather than the constructor, so it only has to be registered by
 * initialization. An entity carrying both commands starts and then stops shaking in the same pass,
 * and FrameworkCameraCommandCleanupSystem destroys the command entities afterwards.
 */
using System.Collections.Generic;
using Entitas;

public class FrameworkCameraConstantShakeSystem : ReactiveSystem<FrameworkEntity>, IInitializeSystem {

    FrameworkContext frameworkContext;
    ICameraService cameraService;

    public FrameworkCameraConstantShakeSystem(Contexts contexts) : base(contexts.framework) {
        this.frameworkContext = contexts.framework;
    }

    public void Initialize() {
        cameraService = frameworkContext.cameraService.value;
    }
    
    protected override void Execute(List<FrameworkEntity> entities) {
        foreach (var entity in entities) {
            if (entity.hasCameraStartConstantShakeCommmand) {
                cameraService.ConstantShake(entity.cameraStartConstantShakeCommmand.preset);
            }
            if (entity.hasCameraStopConstantShakeCommmand) {
                cameraService.StopConstantShake(entity.cameraStopConstantShakeCommmand.duration);
            }
        }
    }

    /// <summary>
    /// Re-checks at execution time because a collected entity may have lost its command before
    /// Execute runs.
    /// </summary>
    protected override bool Filter(FrameworkEntity entity) {
        return entity.hasCameraStartConstantShakeCommmand || entity.hasCameraStopConstantShakeCommmand;
    }

    protected override ICollector<FrameworkEntity> GetTrigger(IContext<FrameworkEntity> context) {
        return context.CreateCollector(FrameworkMatcher
            .AnyOf(
                FrameworkMatcher.CameraStartConstantShakeCommmand,
                FrameworkMatcher.CameraStopConstantShakeCommmand
                )
        );
    }
}
