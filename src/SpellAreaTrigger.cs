/*
 * Turns a spell's area into enter and exit commands for entities on the side the spell targets.
 * Initialize binds the spell entity, Filter decides which entities count, and the enter and exit
 * handlers pass each one to the combat context along with the trigger's position. Spells with no
 * over-time effects send nothing.
 */
using UnityEngine;

public class SpellAreaTrigger : GameTrigger
{
    private CombatEntity spellEntity;
    private bool isSourceMonster;
    bool isForInstantCasting;


    public override void OnAwake()
    {
        OnTriggerEnter.AddListener(SpellAreaTrigger_OnTriggerEnter);
        OnTriggerExit.AddListener(SpellAreaTrigger_OnTriggerExit);
    }

    /// <summary>
    /// Must run before the trigger is used, because Filter rejects everything and the handlers read
    /// spellEntity until it is set. Deactivate is called here, so the trigger is left inactive
    /// after setup.
    /// </summary>
    public void Initialize(CombatEntity e)
    {
        spellEntity = e;
        isSourceMonster = e.source.value.isMonster;
        // A spell with zero over-time effects counts as instant casting, and enter and exit events
        // are then ignored.
        isForInstantCasting = spellEntity.spellData.data.overtimeEffects.Count == 0;
        Deactivate();
    }

    public void TearDown()
    {
        Deactivate();
        spellEntity = null;
    }

    /// <summary>
    /// A friendly spell accepts entities on the caster's side, player with player or monster with
    /// monster. A hostile spell accepts the opposite side. A null entity or an unbound spell is
    /// always rejected.
    /// </summary>
    public override bool Filter(GameEntity e)
    {
        if (e == null)
            return false;

        if (spellEntity == null)
            return false;

        GameEntity source = spellEntity.source.value;

        // if the spell is friendly to source
        if (spellEntity.spellData.data.isFriendly)
        {
            return (e.isPlayerControlled && source.isPlayerControlled) || (e.isMonster && source.isMonster);
        }
        // if the spell is not friendly to source
        else
        {
            return (e.isPlayerControlled && isSourceMonster) || (e.isMonster && source.isPlayerControlled);
        }
    }

    void SpellAreaTrigger_OnTriggerEnter(GameEntity obj)
    {
        if (!enabled)
            return;

        if (isForInstantCasting)
            return;

        CreateAreaCommand(obj, true);
    }

    void SpellAreaTrigger_OnTriggerExit(GameEntity obj)
    {
        if (!enabled)
            return;

        if (isForInstantCasting)
            return;

        CreateAreaCommand(obj, false);
    }

    /// <summary>
    /// enter is true for an entity entering and false for one leaving. The spell level and caster
    /// stats come from the bound spell entity.
    /// </summary>
    void CreateAreaCommand(GameEntity target, bool enter)
    {
        Contexts.sharedInstance.combat.CreateSpellAreaCommand(
                    spellEntity.source.value, target, spellEntity.spellData.data,
                    spellEntity.spellLevel.value, enter, spellEntity.spellCasterStats, transform.position);
    }
}
