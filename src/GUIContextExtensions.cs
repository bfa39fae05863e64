// Context extensions are not code generated, but maintain the same syntax.
// This way we can maintain all context extensions in once place.

public static class GUIContextExtensions
{
    /// <summary>
    /// Wraps a tracker so systems can update it.
    /// </summary>
    public static GUIEntity CreateTargetTrackerUpdateEntity(this GUIContext context, TargetTrackerViewController tracker)
    {
        var entity = context.CreateEntity();
        entity.AddTargetTracker(tracker);
        return entity;
    }

    /// <summary>
    /// Queues a camera zoom as an entity for GUI systems to handle.
    /// </summary>
    public static GUIEntity CreateZoomCommand(this GUIContext context, CameraZoomCommand zoom)
    {
        var entity = context.CreateEntity();
        entity.AddCameraZoomCommand(zoom);
        return entity;
    }
}
