/*
 * Orders equipment for the selected sort type. Items of the selected part come first, sorted by
 * descending total of health, defense, attack and magic, and the rest follow in part-type enum
 * order. For Melee and Ranged, weapons of the chosen weapon type come first by stats, then the
 * other weapons by stats. SetSortType remaps the compared part, so one comparer can be reused
 * across sort types.
 */
using System.Collections;
using System.Collections.Generic;
using CatQuest.Data;

public class EquipmentComparerV2 : IComparer < Equipment >
    {
        private EquipmentPartType partType;
    
        private EquipmentSortType sortType = EquipmentSortType.Head;
    
        public EquipmentComparerV2(EquipmentSortType sortType)
        {
            SetSortType(sortType);
        }
    
        public void SetSortType(EquipmentSortType sortType)
        {
            this.sortType = sortType;
            // Head and Body map to their own parts; every other sort type, including Melee and
            // Ranged, compares against Weapon.
            if (sortType == EquipmentSortType.Head)
            {
                this.partType = EquipmentPartType.Head;
            }
            else if (sortType == EquipmentSortType.Body)
            {
                this.partType = EquipmentPartType.Body;
            }
            else
            {
                this.partType = EquipmentPartType.Weapon;
            }
        }
    
        public int Compare(Equipment eq1, Equipment eq2)
        {
            if (partType == EquipmentPartType.Weapon)
            {
                // A Weapon part with a sort type other than Melee or Ranged falls through to the
                // plain part comparison.
                if (sortType == EquipmentSortType.Melee)
                {
                    return DoPartTypeComparison(eq1,eq2,WeaponType.Melee);
                }
                else if (sortType == EquipmentSortType.Ranged)
                {
                    return DoPartTypeComparison(eq1,eq2,WeaponType.Ranged);
                }
            }
            return DoPartTypeComparison(eq1,eq2);
        }

        private int DoWeaponTypeComparison(Equipment eq1, Equipment eq2, WeaponType weaponType)
        {
            if (eq1.itemData.weaponType == weaponType && eq2.itemData.weaponType == weaponType)
            {
                return DoStatsComparison(eq1,eq2);
            }
            else if (eq1.itemData.weaponType == weaponType)
            {
                return -1;
            }
            else if (eq2.itemData.weaponType == weaponType)
            {
                return 1;
            }
            else
            {
                // Neither item has the chosen weapon type. Both are weapons on this path, so the
                // part comparison ends in a stats comparison.
                return DoPartTypeComparison(eq1,eq2);
            }
        }
        private int DoPartTypeComparison(Equipment eq1, Equipment eq2)
        {
            if (eq1.itemData.partType == partType && eq2.itemData.partType == partType)
            {
                return DoStatsComparison(eq1,eq2);
            }
            else if (eq1.itemData.partType == partType)
            {
                return -1;
            }
            else if (eq2.itemData.partType == partType)
            {
                return 1;
            }
    
            // Neither item matches the selected part, so they fall back to the enum order of their
            // part types.
            return eq1.itemData.partType.CompareTo(eq2.itemData.partType);
        }
        private int DoPartTypeComparison(Equipment eq1, Equipment eq2, WeaponType weaponType)
        {
            if (eq1.itemData.partType == partType && eq2.itemData.partType == partType)
            {
                return DoWeaponTypeComparison(eq1,eq2,weaponType);
            }
            return DoPartTypeComparison(eq1,eq2);
        }
    
        private int DoStatsComparison(Equipment eq1, Equipment eq2)
        {
            var eq1Stats = eq1.health + eq1.defense + eq1.attack + eq1.magic;
            var eq2Stats = eq2.health + eq2.defense + eq2.attack + eq2.magic;
            // The arguments are swapped to sort in descending order: totals of 10 and 15 give
            // 15.CompareTo(10) = 1, so the item with 15 sorts first.
            return eq2Stats.CompareTo(eq1Stats);
        }
}
