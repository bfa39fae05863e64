/*
 * Combat-context component referencing a Unity Collider2D.
 */
using Entitas;
using UnityEngine;

[Combat]
public class ColliderComponent : IComponent {
    public Collider2D value;
}
