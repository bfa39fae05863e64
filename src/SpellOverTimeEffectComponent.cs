/*
 * Combat-context component holding a single OverTimeEffect value.
 */
using Entitas;
using CatQuest.Data;

[Combat]
public class SpellOverTimeEffectComponent : IComponent {

    public OverTimeEffect value;
}
