/*
 * An empty subclass binding BaseDatabase to EquipmentItemData, creatable from the asset menu.
 */
using UnityEngine;
using CatQuest.Data;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Equipments")]
public class EquipmentDatabase : BaseDatabase<EquipmentDatabase, EquipmentItemData>
{
}
