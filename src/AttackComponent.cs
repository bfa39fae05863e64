/*
 * Data-less flag component registered in the combat context.
 */
using Entitas;

[Combat]
public sealed class AttackComponent : IComponent  {}
