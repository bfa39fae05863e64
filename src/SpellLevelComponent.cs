/*
 * Combat-context component carrying an integer spell level.
 */
using Entitas;

[Combat]
public class SpellLevelComponent : IComponent {

    public int value;
}
