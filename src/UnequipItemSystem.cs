/*
 * Empties one equipment slot of the cat or dog unit when an UnequipItem inventory command entity
 * appears. The handler maps the owner to a player entity and gear rack, then reverses the slot's
 * modifiers and weapon effects through UnEquip. It then reskins both characters and replaces the
 * equipped-items component so observers see the change. The command entity is destroyed on every
 * path, including commands of other types.
 */
using UnityEngine;
using CatQuest;
using CatQuest.Data;
using Entitas;

public class UnequipItemSystem : IInitializeSystem, ITearDownSystem
    {
        private IGroup<GameStateEntity> entities;
        private GameStateContext stateContext;
        private GameContext gameContext;
        private ConfigContext configContext;

        public UnequipItemSystem(Contexts contexts)
        {
            stateContext = contexts.gameState;
            gameContext = contexts.game;
            configContext = contexts.config;
            // The group matches any inventory command with an owner and part type, so the handler
            // filters by command type itself.
            entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.InventoryCommand, GameStateMatcher.EquipOwner, GameStateMatcher.EquipmentPartType));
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
            bool equipmentChanged = false;

            // Other command types that match the group are destroyed here, not left in the
            // context.
            if (entity.inventoryCommand.value != InventoryCommand.UnequipItem)
            {
                entity.Destroy();
                return;
            }

            GameEntity target;
            EquippedItem[] gearRack;
            // With isPlayer1Cat true the cat is player id 0 and the dog id 1; otherwise the ids
            // are swapped.
            if (entity.equipOwner.value == Owner.Cat)
            {
                gearRack = stateContext.equippedItems.cat;
                if (stateContext.isPlayer1Cat)
                    target = gameContext.GetEntityWithPlayerId(0);
                else
                    target = gameContext.GetEntityWithPlayerId(1);
            }
            else
            {
                gearRack = stateContext.equippedItems.dog;
                if (stateContext.isPlayer1Cat)
                    target = gameContext.GetEntityWithPlayerId(1);
                else
                    target = gameContext.GetEntityWithPlayerId(0);
            }

            // A target without stats consumes the command and changes nothing.
            if (!target.hasStats)
            {
                entity.Destroy();
                return;
            }

            var partType = entity.equipmentPartType.value;
            // The rack is indexed by the part type's integer value, which ReSkin reads as helmet
            // 0, armor 1 and weapon 2.
            EquippedItem equippedItem = gearRack[(int)partType];

            //unequip current if exists
            if (equippedItem.equipment != null)
            {
                // An empty slot is a no-op: there is no reskin and no republish.
                UnEquip(target, equippedItem);

                equipmentChanged = true;
            }

            entity.Destroy();

            if (equipmentChanged)
            {
                ReSkin();
                // The arrays were edited in place, so replacing the component with them is what
                // raises the replaced event.
                stateContext.ReplaceEquippedItems(stateContext.equippedItems.cat, stateContext.equippedItems.dog);
            }
        }

        /// <summary>
        /// Reverses one occupied slot. For a weapon this version also resets attack and charge
        /// range to the normal-weapon config values, so the unit returns to plain melee ranges.
        /// Health and mana are re-clamped after the modifiers come off, and equippedItem.equipment
        /// must be non-null on entry.
        /// </summary>
        void UnEquip(GameEntity target, EquippedItem equippedItem)
        {
            var targetStats = target.stats;
            int originalTargetHealth = target.health.value;
            int originalTargetMana = target.mana.value;

            // Removes each stat modifier recorded at equip time; the map itself is cleared only at
            // the end.
            foreach (var kvp in equippedItem.modifiers)
            {
                kvp.Key.RemoveModifier(kvp.Value);
            }

            // At most one passive stat is set, so at most one branch runs. Both are nulled so a
            // later equip starts from a clean slot.
            if (equippedItem.passiveIntStat != null)
            {
                equippedItem.passiveIntStat.RemoveModifier(equippedItem.passiveModifier);
                equippedItem.passiveIntStat = null;
            }
            else if (equippedItem.passiveFloatStat != null)
            {
                equippedItem.passiveFloatStat.RemoveModifier(equippedItem.passiveModifier);
                equippedItem.passiveFloatStat = null;
            }
            equippedItem.passiveModifier = null;

            if (equippedItem.equipment.itemData.partType == EquipmentPartType.Weapon)
            {
                target.stats.elementalType = ElementalType.Physical;

                var animator = target.unitViewController.value.GetAnimator();

                ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.meleeAnimatorController);
                target.weapon.value = configContext.gameConfig.value.equipmentAnimation.meleeData;
                target.attackRange.value = configContext.gameConfig.value.normalWeaponAttackRange;
                target.chargeRange.value = configContext.gameConfig.value.normalWeaponChargeRange;

                if (equippedItem.equipment.itemData.weaponType == WeaponType.Ranged)
                {
                    // The ranged health penalty and its component go before the clamp reads the
                    // restored maximum.
                    targetStats.health.RemoveModifier(equippedItem.rangedHPReductionModifier);
                    target.RemoveRangedWeaponHPReduction();
                }
            }

            // Current values are capped at the new maxima and floored at 1, e.g. health 110 with a
            // maximum falling to 100 becomes 100, while 50 stays 50.
            target.ReplaceHealth(Mathf.Clamp(originalTargetHealth, 1, targetStats.health.Value));
            target.ReplaceMana(Mathf.Clamp(originalTargetMana, 1, targetStats.mana.Value));

            equippedItem.modifiers.Clear();
            equippedItem.equipment = null;
        }

        /// <summary>
        /// Rebuilds both characters' visible gear from their racks, applying each slot's item skin
        /// or the configured naked part when the slot is empty. Gear is read through
        /// Contexts.sharedInstance.
        /// </summary>
        private void ReSkin()
        {
            GameEntity cat, dog;
            if (stateContext.isPlayer1Cat)
            {
                cat = gameContext.GetEntityWithPlayerId(0);
                dog = gameContext.GetEntityWithPlayerId(1);
            }
            else
            {
                cat = gameContext.GetEntityWithPlayerId(1);
                dog = gameContext.GetEntityWithPlayerId(0);
            }

            var catGear = Contexts.sharedInstance.gameState.equippedItems.cat;
            var dogGear = Contexts.sharedInstance.gameState.equippedItems.dog;

            // cat ------------------
            EquippedItem[] gearRack = catGear;

            UnitSkin_Humanoid skin = cat.unitViewController.value.model.skin as UnitSkin_Humanoid;
            var nakedCat = configContext.gameConfig.value.spellEquipTester.catNakedSkin;
            // A missing naked cat skin skips reskinning for both characters, the dog included.
            if (nakedCat == null)
                return;

            //helmet
            var equipmentData = gearRack[0].equipment == null ? null : gearRack[0].equipment.itemData;
            var equipmentSkin = equipmentData == null ? null : equipmentData.skinData;
            bool isLongWeapon = false;
            SkinUtils.SetHelmetSkin(equipmentSkin, nakedCat, skin);

            //armor
            equipmentData = gearRack[1].equipment == null ? null : gearRack[1].equipment.itemData;
            equipmentSkin = equipmentData == null ? null : equipmentData.skinData;
            SkinUtils.SetArmorSkin(equipmentSkin, nakedCat, skin);

            //weapon
            equipmentData = gearRack[2].equipment == null ? null : gearRack[2].equipment.itemData;
            equipmentSkin = equipmentData == null ? null : equipmentData.skinData;
            // The long-weapon flag only matters for the weapon slot and is false when that slot is
            // empty.
            isLongWeapon = equipmentData == null ? false : equipmentData.isLongWeapon;
            SkinUtils.SetWeaponSkin(equipmentSkin, nakedCat, skin, isLongWeapon);

            // dog ------------------
            gearRack = dogGear;

            skin = dog.unitViewController.value.model.skin as UnitSkin_Humanoid;
            var nakedDog = configContext.gameConfig.value.spellEquipTester.dogNakedSkin;

            //helmet
            equipmentData = gearRack[0].equipment == null ? null : gearRack[0].equipment.itemData;
            equipmentSkin = equipmentData == null ? null : equipmentData.skinData;
            SkinUtils.SetHelmetSkin(equipmentSkin, nakedDog, skin);

            //armor
            equipmentData = gearRack[1].equipment == null ? null : gearRack[1].equipment.itemData;
            equipmentSkin = equipmentData == null ? null : equipmentData.skinData;
            SkinUtils.SetArmorSkin(equipmentSkin, nakedDog, skin);

            //weapon
            equipmentData = gearRack[2].equipment == null ? null : gearRack[2].equipment.itemData;
            equipmentSkin = equipmentData == null ? null : equipmentData.skinData;
            isLongWeapon = equipmentData == null ? false : equipmentData.isLongWeapon;
            SkinUtils.SetWeaponSkin(equipmentSkin, nakedDog, skin, isLongWeapon);
        }

        /// <summary>
        /// Swaps the controller while keeping the layer 0 state and its normalized time, read
        /// before assignment resets the animator. Update(0) applies the result immediately.
        /// </summary>
        private void ChangeAnimatorController(Animator animator, RuntimeAnimatorController animatorController)
        {
            float normalizedTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
            var currentStateHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
            animator.runtimeAnimatorController = animatorController;

            animator.Play(currentStateHash, 0, normalizedTime);
            animator.Update(0.0f);
        }
    }
