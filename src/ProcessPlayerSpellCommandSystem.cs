/*
 * Turns player spell-slot requests into spell commands: the request's slot, from 0 to 3, indexes
 * the equipped spell list of the requesting player, and a command is created with that spell's
 * data and level. Every request is marked for cleanup, whether or not it succeeded.
 */
using Entitas;
using UnityEngine;

public class ProcessPlayerSpellCommandSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private GameStateContext stateContext;

    private IGroup<CombatEntity> entities;

    public ProcessPlayerSpellCommandSystem(Contexts contexts)
    {
        combatContext = contexts.combat;
        stateContext = contexts.gameState;

        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.SpellSlot));
    }

    public void Execute()
    {
        var spells = stateContext.equippedSpells;

        foreach (var e in entities)
        {
            int slot = e.spellSlot.value;

            if(slot > 3 || slot < 0)
            {
                e.markedForCleanup = true;
                continue;
            }

            SpellAttained[] playerSpells;

            // Player 0 uses the cat's spells when isPlayer1Cat is set and the dog's otherwise, and
            // player 1 the opposite; any other player id drops the request.
            switch(e.source.value.playerId.value)
            {
                case 0:

                    playerSpells = stateContext.isPlayer1Cat ? spells.catSpells : spells.dogSpells;

                    break;

                case 1:

                    playerSpells = stateContext.isPlayer1Cat ? spells.dogSpells : spells.catSpells;

                    break;

                default:

                    e.markedForCleanup = true;

                    continue;
            }

            // An empty slot drops the request without creating a command.
            if(playerSpells[slot] == null)
            {
                e.markedForCleanup = true;
                continue;
            }

            combatContext.CreateSpellCommand(e.source.value, playerSpells[slot].data, playerSpells[slot].level , 0);

            e.markedForCleanup = true;
        }
    }
}
