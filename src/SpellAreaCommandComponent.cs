/*
 * Combat-context command component carrying a single enter flag.
 */
using Entitas;

[Combat]
public class SpellAreaCommandComponent : IComponent {

    public bool enter;
}
