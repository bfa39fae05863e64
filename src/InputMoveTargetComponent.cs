/*
 * Unique input-context component holding the Transform used as the movement target.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Input, Unique]
public sealed class InputMoveTargetComponent : IComponent {
    public Transform value;
}
