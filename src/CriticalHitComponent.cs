/*
 * Data-less combat-context flag component with no fields.
 */
using Entitas;

[Combat]
public sealed class CriticalHitComponent : IComponent {}
