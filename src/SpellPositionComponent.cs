/*
 * Combat-context component storing a Vector3 position for a spell.
 */
using Entitas;
using UnityEngine;

[Combat]
public class SpellPositionComponent : IComponent {

    public Vector3 value;
}
