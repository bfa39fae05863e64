/*
 * Destroys every framework entity carrying any of the three camera command components during the
 * cleanup phase, so the commands do not persist past it.
 */
using System.Collections.Generic;
using Entitas;

public class FrameworkCameraCommandCleanupSystem : ICleanupSystem {

    IGroup<FrameworkEntity> group;
    List<FrameworkEntity> entities = new List<FrameworkEntity>();
    
    public FrameworkCameraCommandCleanupSystem(Contexts contexts) {
        group = contexts.framework.GetGroup(FrameworkMatcher
            .AnyOf(
                FrameworkMatcher.CameraShakeCommand,
                FrameworkMatcher.CameraStartConstantShakeCommmand,
                FrameworkMatcher.CameraStopConstantShakeCommmand
        ));
    }

    public void Cleanup() {
        // Copies into a reused list first, because destroying entities while iterating the group
        // would change it.
        group.GetEntities(entities);

        for (int i = 0; i < entities.Count; i++) {
            var entity = entities[i];
            entity.Destroy();
        }

    }
}
