/*
 * Combat-context component holding a tick count and the ticks still remaining.
 */
using Entitas;

[Combat]
public class SpellTicksComponent : IComponent {

    public int value;
    public int remainingTicks;
}
