/*
 * Turns each newly added CameraZoomCommand on a GUI entity into a zoom call on the framework
 * camera service, then flags the entity for cleanup.
 */
using System.Collections.Generic;
using Entitas;
using Com.LuisPedroFonseca.ProCamera2D;

public class CameraZoomSystem : ReactiveSystem<GUIEntity> {

    ICameraService cameraService;

    public CameraZoomSystem(Contexts contexts) : base(contexts.gUI) {
        // The service is read here, so it must already be set on the framework context when this
        // system is built.
        this.cameraService = contexts.framework.cameraService.value;
    }

    protected override ICollector<GUIEntity> GetTrigger(IContext<GUIEntity> context) {
        return context.CreateCollector(GUIMatcher.CameraZoomCommand.Added());
    }

    protected override bool Filter(GUIEntity entity) {
        return true;
    }

    protected override void Execute(List<GUIEntity> entities) {
        foreach (var entity in entities) {
            // Any value other than In zooms out.
            if (entity.cameraZoomCommand.value == CameraZoomCommand.In) {
                cameraService.ZoomIn();
            } else {
                cameraService.ZoomOut();
            }

            entity.markedForCleanup = true;
        }
    }

}
