/*
 * Drives one humanoid unit skin. SetDefaultSkinData stores a base skin and applies it, and each
 * equipment setter passes that stored base to SkinUtils together with the piece's skin data. An
 * equipment call made before any SetDefaultSkinData passes a null base.
 */
using UnityEngine;
using CatQuest.Data;

public class CharacterRenderCamera : MonoBehaviour
{
    [SerializeField]
    private UnitSkin_Humanoid unitSkin;

    private UnitSkinData_Humanoid defaultSkinData;

    public void SetDefaultSkinData(UnitSkinData_Humanoid defaultSkinData)
    {
        this.defaultSkinData = defaultSkinData;
        unitSkin.ChangeSkin(defaultSkinData);
    }

    public void SetHelmetSkin(EquipmentSkinData equipmentSkinData)
    {
        SkinUtils.SetHelmetSkin(equipmentSkinData, defaultSkinData, unitSkin);
    }

    public void SetArmorSkin(EquipmentSkinData equipmentSkinData)
    {
        SkinUtils.SetArmorSkin(equipmentSkinData, defaultSkinData, unitSkin);
    }

    public void SetWeaponSkin(EquipmentSkinData equipmentSkinData, bool isLongWeapon)
    {
        SkinUtils.SetWeaponSkin(equipmentSkinData, defaultSkinData, unitSkin, isLongWeapon);
    }
}
