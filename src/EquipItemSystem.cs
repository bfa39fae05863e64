/*
 * Applies equip commands, posted as game-state entities, to the cat or dog player unit. When a
 * matching entity is added, the handler works out which player entity and gear rack the owner maps
 * to. It then unequips whatever occupies the slot, takes the item off the other character if they
 * wear it, and applies the new item's stat, passive, ranged and weapon-animation effects. Each
 * EquippedItem slot records the modifiers it added, so UnEquip can reverse exactly those. After
 * any change both characters are reskinned and the equipped-items component is replaced so
 * observers see the update.
 */
using System.Collections.Generic;
using UnityEngine;
using CatQuest;
using CatQuest.Data;
using Entitas;
using DG.Tweening;

public class EquipItemSystem : IInitializeSystem, ITearDownSystem
    {
        /// <summary>
        /// Commands carrying item data, owner and slot part type. Matched entities reach this
        /// system only through the group's OnEntityAdded event, not through a per-frame execute.
        /// </summary>
        private IGroup<GameStateEntity> entities;
        private GameStateContext stateContext;
        private GameContext gameContext;
        private ConfigContext configContext;

        public EquipItemSystem(Contexts contexts)
        {
            stateContext = contexts.gameState;
            gameContext = contexts.game;
            configContext = contexts.config;
            entities = stateContext.GetGroup(GameStateMatcher.AllOf(GameStateMatcher.EquipmentItemData, 
                GameStateMatcher.EquipOwner, GameStateMatcher.EquipmentPartType));
        }

        public void Initialize()
        {
            // Subscribing here rather than in the constructor means commands added to the group
            // before Initialize are not handled by this system.
            entities.OnEntityAdded += Entities_OnEntityAdded;
        }
        public void TearDown()
        {
            entities.OnEntityAdded -= Entities_OnEntityAdded;
        }

        /// <summary>
        /// Handles one equip command. A command whose item data is null empties the slot without
        /// equipping anything in its place.
        /// </summary>
        private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity entity, int index, IComponent component)
        {
			// The command is flagged for destruction first, so every early return below still
			// retires it.
			entity.isDestroyed = true;

            // Set when a slot is emptied or filled; only then does the handler reskin and
            // republish.
            bool equipmentChanged = false;

            GameEntity target;
            EquippedItem[] gearRack;
            // With isPlayer1Cat true the cat is player id 0 and the dog id 1; otherwise the ids
            // are swapped. A target without a stats component then leaves the command consumed and
            // nothing changed.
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

            //equip item
            if (!target.hasStats)
                return;

            var partType = entity.equipmentPartType.value;
            // The rack is indexed by the part type's integer value, so the enum order must match
            // the rack's slot order, which ReSkin reads as helmet 0, armor 1 and weapon 2.
            EquippedItem equippedItem = gearRack[(int)partType];

            //unequip current if exists
            if (equippedItem.equipment != null)
            {
                // Re-sending the item data already in the slot does nothing: there is no unequip,
                // reskin or republish.
                if (equippedItem.equipment.itemData == entity.equipmentItemData.value)
                    return; //already equipped
                else
                {
                    // The old item's modifiers come off before the new ones go on, so the slot's
                    // modifier map is empty when Equip adds to it and the stats never carry both
                    // items' bonuses.
                    UnEquip(target, equippedItem);
                    equipmentChanged = true;
                }
            }

            // A null item data only clears the slot; any unequip above is still reskinned and
            // republished.
            if (entity.equipmentItemData.value != null)
            {
                // Owned equipment is looked up by item data reference. Data that is not owned
                // gives null, so nothing is equipped, yet equipmentChanged is still set below.
                var equipment = FindEquipmentByData(entity.equipmentItemData.value);

                if (equipment != null)
                {
                    // The owner opposite the command's owner, e.g. a Cat command yields Dog.
                    Owner owner = entity.equipOwner.value == Owner.Cat ? Owner.Dog : Owner.Cat;

                    var equipmentOwner = stateContext.GetEquipmentOwner(equipment);
                    // If the other character currently wears this item it is stripped from them
                    // first, so the same item is not left on both characters.
                    if (equipmentOwner == owner)
                    {             
                        UnequipFromOtherOwner(target, equipment, owner);
                    }

                    Equip(target, equippedItem, equipment);
                }
                
                equipmentChanged = true;
            }

            if (equipmentChanged)
            {
                ReSkin();
                // The same arrays are passed back because they were edited in place; replacing the
                // component is what raises Entitas' replaced event for observers.
                stateContext.ReplaceEquippedItems(stateContext.equippedItems.cat, stateContext.equippedItems.dog);
            }
        }

        /// <summary>
        /// Applies an owned item to a slot. It records each flat and passive modifier in
        /// equippedItem so UnEquip can remove them, then clamps current health and mana to the new
        /// maxima. For weapons it also sets element, weapon data, ranges and animator controller.
        /// </summary>
        void Equip(GameEntity target, EquippedItem equippedItem, Equipment equipment)
        {
            var targetStats = target.stats;
            // Current health and mana are captured before any modifier changes the maxima, so the
            // clamp below keeps the unit's current values instead of refilling them.
            int originalTargetHealth = target.health.value;
            int originalTargetMana = target.mana.value;

            int equipmentDefence = equipment.defense;
            int equipmentHealth = equipment.health;
            int equipmentAttack = equipment.attack;
            int equipmentMagic = equipment.magic;

            var passiveType = equipment.itemData.passiveAbility.type;
            // Fills at most one of the two stat outputs, and which one is filled decides the
            // branch in UnEquip that removes the passive.
            GetPassiveStat(target, passiveType, out equippedItem.passiveIntStat, out equippedItem.passiveFloatStat);

            switch (passiveType)
            {
                case PassiveType.None:
                    break;
                case PassiveType.ReduceHP:
                case PassiveType.ReduceMana:
                    // Reduce passives store a percentage as an int and add its negative fraction,
                    // e.g. an intValue of 20 gives a -0.2 modifier.
                    equippedItem.passiveModifier = equippedItem.passiveIntStat.AddModifier(-(equipment.itemData.passiveAbility.intValue / 100f));
                    break;
                case PassiveType.IncreaseRollDistance:
                    // Roll distance is the only float passive; its float value is added unchanged.
                    equippedItem.passiveModifier = equippedItem.passiveFloatStat.AddModifier(equipment.itemData.passiveAbility.floatValue);
                    break;
                case PassiveType.IncreaseHP:
                case PassiveType.IncreaseMagicBuff:
                    // Same fraction scaling without the sign, e.g. an intValue of 15 gives 0.15.
                    equippedItem.passiveModifier = equippedItem.passiveIntStat.AddModifier(equipment.itemData.passiveAbility.intValue / 100f);
                    break;
                default:
                    // Every other type adds the raw int value, but only when GetPassiveStat found
                    // an int stat. CritInvulnerable and unlisted types add no passive modifier.
                    if (equippedItem.passiveIntStat != null)
                        equippedItem.passiveModifier = equippedItem.passiveIntStat.AddModifier(equipment.itemData.passiveAbility.intValue);
                    break;
            }

            // Each base stat is keyed to the modifier added to it, so UnEquip can remove them all
            // by iterating the map.
            equippedItem.modifiers.Add(targetStats.defence, targetStats.defence.AddModifier(equipmentDefence));
            equippedItem.modifiers.Add(targetStats.health, targetStats.health.AddModifier(equipmentHealth));
            equippedItem.modifiers.Add(targetStats.attack, targetStats.attack.AddModifier(equipmentAttack));
            equippedItem.modifiers.Add(targetStats.magic, targetStats.magic.AddModifier(equipmentMagic));

            if(equipment.itemData.weaponType == WeaponType.Ranged)
            {
                // A ranged weapon adds one more health modifier equal to the config value minus
                // one, e.g. 0.8 gives -0.2. It is kept outside the map and is removed in UnEquip's
                // ranged-weapon branch.
                equippedItem.rangedHPReductionModifier = targetStats.health.AddModifier((configContext.gameConfig.value.rangedWeaponHPReductionPercentage - 1));
                target.ReplaceRangedWeaponHPReduction(configContext.gameConfig.value.rangedWeaponHPReductionPercentage);
			}

            // Current health is kept but capped at the new maximum and floored at 1, e.g. 120 with
            // a new maximum of 100 becomes 100, and 0 becomes 1.
            target.ReplaceHealth(Mathf.Clamp(originalTargetHealth, 1, targetStats.health.Value));
            target.ReplaceMana(Mathf.Clamp(originalTargetMana, 1, targetStats.mana.Value));

            // Set only after the stat work. From here the slot counts as occupied, which the
            // handler's already-equipped check and ReSkin read.
            equippedItem.equipment = equipment;

            if (equipment.itemData.partType == EquipmentPartType.Weapon)
            {
                // Only weapons change the elemental type; UnEquip resets it to Physical.
                target.stats.elementalType = equipment.itemData.elementalType;

                var animator = target.unitViewController.value.GetAnimator();

                // Ranged weapons take their attack range from the item data and leave charge range
                // as it was. Melee weapons take both ranges from config, split by long and normal
                // weapons.
                if (equipment.itemData.weaponType == WeaponType.Ranged)
                {
                    ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.rangedAnimatorController);
                    target.weapon.value = configContext.gameConfig.value.equipmentAnimation.rangedData;

                    target.attackRange.value = equipment.itemData.attackRange;
				}
                else
				{
                    target.weapon.value = configContext.gameConfig.value.equipmentAnimation.meleeData;

                    if (equipment.itemData.isLongWeapon)
                    {
                        target.attackRange.value = configContext.gameConfig.value.longWeaponAttackRange;
                        target.chargeRange.value = configContext.gameConfig.value.longWeaponChargeRange;
                        ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.longWeaponMeleeAnimatorController);
                    }
                    else
                    {
                        target.attackRange.value = configContext.gameConfig.value.normalWeaponAttackRange;
                        target.chargeRange.value = configContext.gameConfig.value.normalWeaponChargeRange;
                        ChangeAnimatorController(animator, configContext.gameConfig.value.equipmentAnimation.meleeAnimatorController);
                    }   
				}
			}
        }

        /// <summary>
        /// Reverses Equip for one slot. It removes every recorded modifier and the passive, reverts
        /// a weapon's element, animator and weapon data to melee defaults, re-clamps health and
        /// mana against the lowered maxima, and empties the slot. equippedItem.equipment must be
        /// non-null on entry.
        /// </summary>
        void UnEquip(GameEntity target, EquippedItem equippedItem)
        {
            var targetStats = target.stats;          
            int originalTargetHealth = target.health.value;
            int originalTargetMana = target.mana.value;

            foreach (var kvp in equippedItem.modifiers)
            {
                kvp.Key.RemoveModifier(kvp.Value);
            }

            // GetPassiveStat sets at most one of the two stats, so at most one branch runs. Both
            // references are nulled so a later Equip starts from a clean slot.
            if (equippedItem.passiveIntStat != null)
            {
                equippedItem.passiveIntStat.RemoveModifier(equippedItem.passiveModifier);              
                equippedItem.passiveIntStat = null;
            }
            else if(equippedItem.passiveFloatStat != null)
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

                if (equippedItem.equipment.itemData.weaponType == WeaponType.Ranged)
				{
                    // The ranged health penalty and its component are removed before the clamp
                    // below reads the restored maximum.
                    targetStats.health.RemoveModifier(equippedItem.rangedHPReductionModifier);
                    target.RemoveRangedWeaponHPReduction();
				}
            }

            // Runs after all modifiers are gone, so the cap uses the item-free maximum, e.g.
            // health 90 stays 90 when the maximum rises back to 120.
            target.ReplaceHealth(Mathf.Clamp(originalTargetHealth, 1, targetStats.health.Value));
            target.ReplaceMana(Mathf.Clamp(originalTargetMana, 1, targetStats.mana.Value));

            equippedItem.modifiers.Clear();
            equippedItem.equipment = null;
        }

        /// <summary>
        /// Rebuilds both characters' visible gear from their racks. Each slot's item skin is
        /// applied over the configured naked skin, or the naked part is used when the slot is
        /// empty. Gear is read through Contexts.sharedInstance rather than the injected context. If
        /// the cat's naked skin is missing from config, neither character is reskinned.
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

            // A model skin that is not a UnitSkin_Humanoid gives null here, and that null is
            // passed on to SkinUtils.
            UnitSkin_Humanoid skin = cat.unitViewController.value.model.skin as UnitSkin_Humanoid;
            var nakedCat = configContext.gameConfig.value.spellEquipTester.catNakedSkin;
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
        /// Maps a passive type to the int or float stat it modifies, taken from either stats or
        /// passiveStats. Only IncreaseRollDistance yields a float stat, while CritInvulnerable and
        /// unlisted types leave both outputs null.
        /// </summary>
        void GetPassiveStat(GameEntity target, PassiveType type, out IntStat intStat, out FloatStat floatStat)
        {
            intStat = null;
            floatStat = null;

            switch (type)
            {
                case PassiveType.FireElementResist:
                    intStat = target.stats.fireElementResistance;
                    break;
                case PassiveType.IceElementResist:
                    intStat = target.stats.iceElementResistance;
                    break;
                case PassiveType.LightningResist:
                    intStat = target.stats.lightningElementResistance;
                    break;
                case PassiveType.ArcaneResist:
                    intStat = target.stats.arcaneElementResistance;
                    break;
                case PassiveType.PhysicalResist:
                    intStat = target.stats.physicalResistance;
                    break;
                case PassiveType.FireBuff:
                    intStat = target.stats.fireElementBuff;
                    break;
                case PassiveType.IceBuff:
                    intStat = target.stats.iceElementBuff;
                    break;
                case PassiveType.LightningBuff:
                    intStat = target.stats.lightningElementBuff;
                    break;
                case PassiveType.ArcaneBuff:
                    intStat = target.stats.arcaneElementBuff;
                    break;
                case PassiveType.PhysicalBuff:
                    intStat = target.stats.physicalBuff;
                    break;
                case PassiveType.HealpawBuff:
                    intStat = target.passiveStats.healpawBuff;    
                    break;
                case PassiveType.CritChanceBuff:
                    intStat = target.passiveStats.critChance;        
                    break;
                case PassiveType.CritInvulnerable:               
                    break;
                case PassiveType.ReduceHP:
                    // ReduceHP and IncreaseHP both target health, and ReduceMana and IncreaseMana
                    // both target mana; Equip decides the sign and scaling.
                    intStat = target.stats.health;
                    break;
                case PassiveType.ReduceMana:
                    intStat = target.stats.mana;
                    break;
                case PassiveType.IncreaseMana:
                    intStat = target.stats.mana;
                    break;
                case PassiveType.IncreaseRollDistance:
                    floatStat = target.stats.rollDistance;
                    break;
                case PassiveType.IncreaseManaRegen:
                    intStat = target.passiveStats.manaRegen;
                    break;
                case PassiveType.LifeSteal:
                    intStat = target.passiveStats.lifeSteal;
                    break;
                case PassiveType.IncreaseExpCollected:
                    intStat = target.passiveStats.expIncrease;
                    break;
                case PassiveType.IncreaseGoldCollected:
                    intStat = target.passiveStats.goldIncrease;        
                    break;
                case PassiveType.GoldSteal:
                    intStat = target.passiveStats.goldSteal;        
                    break;
                case PassiveType.IncreaseHP:
                    intStat = target.stats.health;       
                    break;
                case PassiveType.IncreaseMagicBuff:
                    intStat = target.stats.magicBuff;        
                    break;
                case PassiveType.IncreaseAttackSpeed:
                    intStat = target.stats.increasedAttackSpeed;        
                    break;
                case PassiveType.ReduceSpellCost:
                    intStat = target.passiveStats.spellCostReduction;        
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Linear search of the owned equipment list by item data reference; returns the first
        /// match, or null when none matches.
        /// </summary>
        private Equipment FindEquipmentByData(EquipmentItemData data)
        {
            List<Equipment> equipmentList = stateContext.equipmentList.value;

            foreach (var equipment in equipmentList)
            {
                if (equipment.itemData == data)
                    return equipment;
            }

            return null;
        }

        /// <summary>
        /// Strips an item from the other character. The other player id is the opposite of the
        /// current target's (0 gives 1, anything else gives 0). The slot is the item's own part
        /// type in the other owner's rack, which the caller has confirmed holds the item via
        /// GetEquipmentOwner.
        /// </summary>
        void UnequipFromOtherOwner(GameEntity currentTarget, Equipment equipment, Owner otherOwner)
        {
            int playerId = currentTarget.playerId.value == 0 ? 1 : 0;
            var otherTarget = gameContext.GetEntityWithPlayerId(playerId);
            EquippedItem[] gearRack = otherOwner == Owner.Dog ? stateContext.equippedItems.dog : stateContext.equippedItems.cat;
            var partType = (int)equipment.itemData.partType;
            UnEquip(otherTarget, gearRack[partType]);
        }

        /// <summary>
        /// Swaps an animator's controller without restarting the animation. The layer 0 state hash
        /// and normalized time are read before assigning, because the new controller resets the
        /// animator. The same state is then played from the same point, and Update(0) applies it at
        /// once.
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
