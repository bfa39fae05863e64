/*
 * Data-less combat-context flag component with no fields.
 */
using Entitas;

[Combat]
public class SpellAreaEffectComponent : IComponent { }
