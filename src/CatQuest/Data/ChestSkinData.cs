/*
 * Skin data asset holding top and bottom sprites for a chest; SkinnedChest applies them.
 */
using UnityEngine;

namespace CatQuest.Data {
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Skins/Chest", fileName = "Assets/CQ2/Data/Skins/Chests/NewChestSkin")]
    public class ChestSkinData : SkinData {
        public Sprite top;
        public Sprite bottom;
    }
}
