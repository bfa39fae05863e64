/*
 * Sprite set for a gold collectible: the gold sprite, a sparkle and a shadow, using the same
 * default asset path as the exp skin.
 */
namespace CatQuest.Data {
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Skins/Collectibles/NewSkin", menuName = "CatQuest/Data/Skins/Collectible (Gold)")]
        public class SkinData_CollectibleGold : SkinData {

                public Sprite gold;
                public Sprite gold_sparkle;
                public Sprite shadow;
        }
}
