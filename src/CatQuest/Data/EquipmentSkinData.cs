/*
 * Groups front and back sprites for headgear, body and arm segments, plus a weapon sprite and
 * flags to hide ears, hair and legs, into one asset that EquipmentItemData references through
 * skinData.
 */
namespace CatQuest.Data {
        using UnityEngine;
        using UnityEngine.Serialization;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Items/Equipments/Skins/NewEquipmentSkin", menuName = "CatQuest/Data/Items/Equipment Skin")]
        public class EquipmentSkinData : ScriptableObject {

                public Sprite   headgearFront;
                public Sprite   headgearBack;
                public bool     hideEars;
                public bool     hideHair;
                public Sprite   bodyFront;
                public Sprite   bodyBack;
                public Sprite   upperArmFront;
                public Sprite   lowerArmFront;
                public Sprite   upperArmBack;
                public Sprite   lowerArmBack;
                public bool     hideLegs;
                public Sprite   weapon;
        }
}
