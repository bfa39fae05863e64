/*
 * Combat flag; together with Target it triggers camera shake and companion AI hit tracking.
 */
using Entitas;

[Combat]
public class SpellHitComponent : IComponent { }
