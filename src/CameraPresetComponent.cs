/*
 * Unique config component holding the camera preset that CameraLockOff restores.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public class CameraPresetComponent : IComponent {

    public CatQuest.Data.CameraPreset value;
}
