/*
 * Clears one of a character's spell slots when an UnequipSpell inventory command entity appears.
 * The equipped-spells component is replaced only if the slot held a spell, and the command is then
 * destroyed.
 */
using UnityEngine;
using CatQuest;
using CatQuest.Data;
using Entitas;

public class UnequipSpellSystem : IInitializeSystem, ITearDownSystem
    {
        readonly IGroup<GameStateEntity> entities;

        GameStateContext stateContext;
        GameContext gameContext;

        public UnequipSpellSystem(Contexts contexts)
        {
            stateContext = contexts.gameState;
            entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.InventoryCommand, 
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
            // Other command types return without destroying the entity.
            if (entity.inventoryCommand.value != InventoryCommand.UnequipSpell)
                return;

            // spellSlot indexes the owner's array directly, so it must lie within the array's
            // length.
            var spells = entity.equipOwner.value == Owner.Cat ? stateContext.equippedSpells.catSpells : stateContext.equippedSpells.dogSpells;

            if(spells[entity.spellSlot.value] != null)
            {
                spells[entity.spellSlot.value] = null;
                // The array was edited in place, so replacing the component with it is what
                // notifies observers.
                stateContext.ReplaceEquippedSpells(stateContext.equippedSpells.catSpells, stateContext.equippedSpells.dogSpells);
            }

            entity.Destroy();
        }
    }
