/*
 * Asset holding an array of loot entries, each pairing an equipment item with a weight, edited as
 * a table.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName= "Assets/CQ2/Data/LootTables/NewLootTable", menuName = "CatQuest/Data/Loot Table")]
        public class LootTable : ScriptableObject {

                [TableList]
                public LootTableItem[]  list;
        }
}
