/*
 * Stores the camera service, unique within the framework context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Unique]
public class CameraServiceComponent : IComponent
{
    public ICameraService value;
}
