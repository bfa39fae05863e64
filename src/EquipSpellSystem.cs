/*
 * Places an attained spell into one of a character's spell slots when an equip-spell command
 * entity appears. The equipped-spells component is republished only when the slot's content
 * actually changes, and the command is then destroyed.
 */
using UnityEngine;
using CatQuest;
using CatQuest.Data;
using Entitas;

public class EquipSpellSystem : IInitializeSystem, ITearDownSystem
    {
        readonly IGroup<GameStateEntity> entities;

        GameStateContext stateContext;
        GameContext gameContext;

        public EquipSpellSystem(Contexts contexts)
        {
            stateContext = contexts.gameState;
            entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.SpellData, 
                GameStateMatcher.EquipOwner, GameStateMatcher.SpellSlot));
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
            var ownerSpells = entity.equipOwner.value == Owner.Cat ? stateContext.equippedSpells.catSpells : stateContext.equippedSpells.dogSpells;
            // List.Find returns null when no attained spell has this data, so such a command
            // empties the slot.
            var spellAttained = stateContext.spellsAttainedList.value.Find((spell) =>
            {
                return spell.data == entity.spellData.data;
            });

            if(ownerSpells[entity.spellSlot.value] != spellAttained)
            {
                ownerSpells[entity.spellSlot.value] = spellAttained;
                // The arrays were edited in place, so replacing the component with them is what
                // notifies observers.
                stateContext.ReplaceEquippedSpells(stateContext.equippedSpells.catSpells, stateContext.equippedSpells.dogSpells);
            }

            // Destroyed immediately, including when nothing changed.
            entity.Destroy();
        }
    }
