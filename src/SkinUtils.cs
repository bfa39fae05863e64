/*
 * Copies sprites from equipment skin data onto a humanoid's skin renderers, falling back to the
 * unit's naked skin when no equipment skin is given. Each setter covers one slot (head, body or
 * weapon) and writes every sprite of that slot on every path, so a change of equipment leaves no
 * sprite from the previous item behind. Equipment flags decide which naked parts show under an
 * item: hideEars and hideHair for helmets, hideLegs for armor. Ears, hair and legs always come
 * from the naked skin and are only blanked with null, never replaced by equipment sprites.
 */
using CatQuest;
using UnityEngine;

public static class SkinUtils
{
    public static void SetHelmetSkin(CatQuest.Data.EquipmentSkinData equipmentSkin, CatQuest.Data.UnitSkinData_Humanoid nakedSkin, UnitSkin_Humanoid targetSkin)
    {
        if (equipmentSkin == null)
        {
            // error, should never happen
            targetSkin.headgearFront.sprite = nakedSkin.headgearFront;
            targetSkin.headgearBack.sprite = nakedSkin.headgearBack;
            targetSkin.earLeftFront.sprite = nakedSkin.earLeftFront;
            targetSkin.earLeftBack.sprite = nakedSkin.earLeftBack;
            targetSkin.earRightFront.sprite = nakedSkin.earRightFront;
            targetSkin.earRightBack.sprite = nakedSkin.earRightBack;
            targetSkin.hair1.sprite = nakedSkin.hair1;
            targetSkin.hair2.sprite = nakedSkin.hair2;
            targetSkin.hair3.sprite = nakedSkin.hair3;
            targetSkin.hair4.sprite = nakedSkin.hair4;
        }
        else
        {
            // defaults to helmet skins
            targetSkin.headgearFront.sprite = equipmentSkin.headgearFront;
            targetSkin.headgearBack.sprite = equipmentSkin.headgearBack;
            // A helmet supplies only the two headgear sprites. Each ear and hair renderer gets the
            // naked sprite or null, depending on the flag.
            targetSkin.earLeftFront.sprite = (equipmentSkin.hideEars ? null : nakedSkin.earLeftFront);
            targetSkin.earLeftBack.sprite = (equipmentSkin.hideEars ? null : nakedSkin.earLeftBack);
            targetSkin.earRightFront.sprite = (equipmentSkin.hideEars ? null : nakedSkin.earRightFront);
            targetSkin.earRightBack.sprite = (equipmentSkin.hideEars ? null : nakedSkin.earRightBack);
            targetSkin.hair1.sprite = (equipmentSkin.hideHair ? null : nakedSkin.hair1);
            targetSkin.hair2.sprite = (equipmentSkin.hideHair ? null : nakedSkin.hair2);
            targetSkin.hair3.sprite = (equipmentSkin.hideHair ? null : nakedSkin.hair3);
            targetSkin.hair4.sprite = (equipmentSkin.hideHair ? null : nakedSkin.hair4);
        }
    }

    public static void SetArmorSkin(CatQuest.Data.EquipmentSkinData equipmentSkin, CatQuest.Data.UnitSkinData_Humanoid nakedSkin, UnitSkin_Humanoid targetSkin)
    {
        if (equipmentSkin == null)
        {
            // tunic and not armor, set everything to naked skin
            targetSkin.bodyFront.sprite = nakedSkin.bodyFront;
            targetSkin.bodyBack.sprite = nakedSkin.bodyBack;
            targetSkin.upperArmFront.sprite = nakedSkin.upperArmFront;
            // Both renderers of each front arm segment receive the same sprite on either path.
            targetSkin.upperArmFront2.sprite = nakedSkin.upperArmFront;
            targetSkin.lowerArmFront.sprite = nakedSkin.lowerArmFront;
            targetSkin.lowerArmFront2.sprite = nakedSkin.lowerArmFront;
            targetSkin.upperArmBack.sprite = nakedSkin.upperArmBack;
            targetSkin.lowerArmBack.sprite = nakedSkin.lowerArmBack;
            targetSkin.legs1.sprite = nakedSkin.legs1;
            targetSkin.legs2.sprite = nakedSkin.legs2;
            targetSkin.legs3.sprite = nakedSkin.legs3;
            targetSkin.legs4.sprite = nakedSkin.legs4;
        }
        else
        {
            // set armor skins
            targetSkin.bodyFront.sprite = equipmentSkin.bodyFront;
            targetSkin.bodyBack.sprite = equipmentSkin.bodyBack;
            targetSkin.upperArmFront.sprite = equipmentSkin.upperArmFront;
            targetSkin.upperArmFront2.sprite = equipmentSkin.upperArmFront;
            targetSkin.lowerArmFront.sprite = equipmentSkin.lowerArmFront;
            targetSkin.lowerArmFront2.sprite = equipmentSkin.lowerArmFront;
            targetSkin.upperArmBack.sprite = equipmentSkin.upperArmBack;
            targetSkin.lowerArmBack.sprite = equipmentSkin.lowerArmBack;
            // Armor keeps the naked legs unless hideLegs is set, and then all four leg renderers
            // are blanked.
            targetSkin.legs1.sprite = (equipmentSkin.hideLegs ? null : nakedSkin.legs1);
            targetSkin.legs2.sprite = (equipmentSkin.hideLegs ? null : nakedSkin.legs2);
            targetSkin.legs3.sprite = (equipmentSkin.hideLegs ? null : nakedSkin.legs3);
            targetSkin.legs4.sprite = (equipmentSkin.hideLegs ? null : nakedSkin.legs4);
        }
    }

    public static void SetWeaponSkin(CatQuest.Data.EquipmentSkinData equipmentSkin, CatQuest.Data.UnitSkinData_Humanoid nakedSkin, UnitSkin_Humanoid targetSkin, bool isLongWeapon)
    {
        if (equipmentSkin == null)
        {
            // unequipped weapon, set everything to naked skin
            targetSkin.weapon.sprite = nakedSkin.weapon;
            targetSkin.weaponBack.sprite = nakedSkin.weaponBack;
            targetSkin.weaponHand.sprite = nakedSkin.weaponHand;
            targetSkin.weaponHandBack.sprite = nakedSkin.weaponHandBack;
            targetSkin.weaponLong.sprite = nakedSkin.weaponLong;
            targetSkin.weaponBackLong.sprite = nakedSkin.weaponBackLong;
            targetSkin.weaponHandLong.sprite = nakedSkin.weaponHandLong;
        }
        else
        {
            if (isLongWeapon)
            {
                // weapon skin and long, long weapons always semi-visible
                targetSkin.weapon.sprite = null;
                targetSkin.weaponLong.sprite = equipmentSkin.weapon;
                targetSkin.weaponBack.sprite = null;
                targetSkin.weaponBackLong.sprite = equipmentSkin.weapon;
                targetSkin.weaponHand.sprite = equipmentSkin.weapon;
                targetSkin.weaponHandBack.sprite = equipmentSkin.weapon;
                targetSkin.weaponHandLong.sprite = equipmentSkin.weapon;
            }
            else
            {
                // weapon skin and short, sword and shield
                targetSkin.weapon.sprite = equipmentSkin.weapon;
                targetSkin.weaponLong.sprite = null;
                targetSkin.weaponBack.sprite = equipmentSkin.weapon;
                targetSkin.weaponBackLong.sprite = null;
                targetSkin.weaponHand.sprite = equipmentSkin.weapon;
                targetSkin.weaponHandBack.sprite = equipmentSkin.weapon;
                targetSkin.weaponHandLong.sprite = equipmentSkin.weapon;
            }
        }
    }
}
