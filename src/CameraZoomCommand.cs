/// <summary>
/// Zoom direction of the camera.
/// </summary>
public enum CameraZoomCommand
{
    In,
    Out,
}
