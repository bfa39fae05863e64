/// <summary>
/// Registers the combat systems in the order they run each frame, since an Entitas Feature executes
/// its systems in the order added. The spell effect systems come before ApplyHealSystem and
/// ApplyDamageSystem, so heal and damage entities created while resolving spells are consumed later
/// in the same frame.
/// </summary>
public sealed class CombatSystems : Feature
{
	public CombatSystems(Contexts contexts)
	{
        Add(new ProcessAttackSystem(contexts));
        Add(new ResolveAttackSystem(contexts));
        Add(new ProjectileCombatSystems(contexts));
        Add(new ManaRegenSystem(contexts));
        Add(new ProcessPlayerSpellCommandSystem(contexts));
        Add(new ProcessSpellCommandSystem(contexts));
        Add(new SpellCastSystem(contexts));
        Add(new ProcessSpellSystem(contexts));
        Add(new ApplyOverTimeSpellEffectSystem(contexts));
        Add(new ApplySpellEffectSystem(contexts));
        Add(new SpikeTrapSpawnSystem(contexts));
        Add(new SpikeTrapUpdateSystem(contexts));
        Add(new DamageTriggerUpdateSystem(contexts));
        Add(new ApplyHealSystem(contexts));
        Add(new ApplyDamageSystem(contexts));
        Add(new KnockbackSystem(contexts));
        Add(new UpdateAIThreatSystem(contexts));
        Add(new PlayerReviveSystem(contexts));
	}
}
