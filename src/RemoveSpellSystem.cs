/*
 * Handles Remove inventory commands for spells by lowering the attained spell's level by the
 * command's amount. At zero the spell is removed from the attained list and, if a character has it
 * equipped, an unequip command is queued for that slot. Commands of other types return untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;
using Entitas;
using CatQuest;

public class RemoveSpellSystem : IInitializeSystem, ITearDownSystem
    {
        private IGroup<GameStateEntity> entities;
        private GameStateContext stateContext;

        public RemoveSpellSystem(Contexts contexts)
        {
            stateContext = contexts.gameState;
            entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.SpellData,
                GameStateMatcher.InventoryLevel, GameStateMatcher.InventoryCommand));
        }

        public void Initialize()
        {
            entities.OnEntityAdded += Entities_OnEntityAdded;
        }
        public void TearDown()
        {
            entities.OnEntityAdded -= Entities_OnEntityAdded;
        }

        private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity entity, int index, IComponent component)
        {
            if (entity.inventoryCommand.value != InventoryCommand.Remove)
                return;

            List<SpellAttained> spells = stateContext.spellsAttainedList.value;

            SpellAttained spell = spells.Find((spellAttained) =>
            {
                return spellAttained.data == entity.spellData.data;
            });

            if (spell != null)
            {
                // Level 2 minus 1 leaves the spell owned at level 1; only an exact zero removes
                // it.
                spell.level = spell.level - entity.inventoryLevel.value;

                if (spell.level == 0)
                {
                    spells.Remove(spell);

                    var spellOwner = stateContext.GetSpellOwner(spell);
                    if (spellOwner != Owner.None)
                    {
                        // The Owner value is mapped to the matching PlayerCharacter to find which
                        // slot holds the spell, and that slot goes into the queued unequip
                        // command.
                        int slot = stateContext.GetSpellEquippedSlotIndex(spell, spellOwner == Owner.Cat ? PlayerCharacter.Cat : PlayerCharacter.Dog);
                        stateContext.CreateUnequipSpellCommand(spellOwner, slot);
                    }
                }
            }
            else
            {
                Debug.LogError("RemoveSpellSystem - no target");
            }

            // Flagged for destruction whether or not a matching spell was found.
            entity.isDestroyed = true;
            return;
        }
    }
