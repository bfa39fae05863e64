/*
 * Framework-context component holding a CameraTransitionData value.
 */
using Entitas;
using CatQuest.Data;

[Framework]
public class CameraTransitionDataComponent : IComponent {
    public CameraTransitionData value;
}
