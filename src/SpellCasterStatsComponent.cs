/*
 * Combat-context record of a caster's integer magic stat plus per-element, physical, healing,
 * royal and magic buffs.
 */
using Entitas;

[Combat]
public class SpellCasterStatsComponent : IComponent {

    public int magicStat;
    public int fireElementBuff;
    public int iceElementBuff;
    public int lightningElementBuff;
    public int arcaneElementBuff;
    
    public int physicalBuff;
    public int healingBuff;
    public int royalElementBuff;
    public int magicBuff;
}
