/*
 * One weighted loot entry. Its weight defaults to 1 on new entries, and item accepts only project
 * assets.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        public class LootTableItem {

                [AssetsOnly]
                public EquipmentItemData        item;
                public int                      weight                  = 1;
        }
}
