/*
 * Saves equipment item data by Guid and restores it from the EquipmentDatabase instance.
 */
using CatQuest.Data;

public class EquipmentItemDataSerializationSurrogate: BaseSerializationSurrogate<EquipmentDatabase, EquipmentItemData>{

    public EquipmentItemDataSerializationSurrogate(){

    }

    protected override EquipmentDatabase Instance {
        get { return EquipmentDatabase.Instance; }
    }
}
