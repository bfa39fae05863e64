/*
 * Game-context knockback description: direction, distance, duration, plus a float lifetime value.
 */
using Entitas;
using UnityEngine;
using Entitas.CodeGeneration.Attributes;
using CatQuest.Data;
using CatQuest;
using UnityEngine.Assertions;

[Game]
public sealed class KnockbackComponent : IComponent {
    public Vector2 direction;
    public float distance;
    public float duration;
    public float lifetime;

}
