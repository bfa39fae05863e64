/*
 * Combat-context component holding a single InstantEffect value.
 */
using Entitas;
using CatQuest.Data;

[Combat]
public class SpellInstantEffectComponent : IComponent {

    public InstantEffect value;
}
