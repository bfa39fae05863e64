/*
 * Sprite set for an exp collectible: the exp sprite plus glow, shadow and sparkle sprites.
 */
namespace CatQuest.Data {
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Skins/Collectibles/NewSkin", menuName = "CatQuest/Data/Skins/Collectible (Exp)")]
        public class SkinData_CollectibleExp : SkinData {

                public Sprite   exp;
                public Sprite   exp_glow;
                public Sprite   shadow;
                public Sprite   exp_sparkle;
        }
}
