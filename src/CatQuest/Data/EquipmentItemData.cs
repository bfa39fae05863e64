/*
 * Describes one piece of equipment as a database entry: its icon, names, skin, slot, base stats, a
 * passive ability and, for weapons, element and projectile settings. Odin attributes lay the
 * fields out in rows, boxes and titled groups. The private helpers at the bottom are named as
 * strings in ShowIf attributes, so the inspector shows weapon-only fields according to partType
 * and weaponType. Loot entries point at these assets, and the ranged weapon swing reads
 * projectileLaunchParams from the equipped item of a player-controlled character.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using UnityEngine;
        using UnityEngine.Serialization;

        [System.Serializable]
        public class EquipmentItemData : BaseDatabaseEntry {

                #region Serialized Fields
                /// <summary>
                /// Read-only in the inspector, so the icon shows as an 80-pixel preview but cannot
                /// be picked there.
                /// </summary>
                [HorizontalGroup( "Row1", 80f )]
                [HideLabel]
                [PreviewField( 80f, ObjectFieldAlignment.Left )]
                [ReadOnly]
                public Sprite                   icon;
                [VerticalGroup( "Row1/Meta" )]
                [LabelWidth(100f)]
                public string                   setName;
                [VerticalGroup( "Row1/Meta" )]
                [LabelWidth(100f)]
                public string                   itemName;
                /// <summary>
                /// Odin looks up OnSkinDataChanged by name when this field is edited, so renaming
                /// that member means updating this string too.
                /// </summary>
                [VerticalGroup( "Row1/Meta" )]
                [LabelWidth(100f)]
                [OnValueChanged("OnSkinDataChanged")]
                public EquipmentSkinData        skinData;
                [VerticalGroup( "Row1/Meta" )]
                [LabelWidth(100f)]
                public EquipmentPartType        partType;
                [VerticalGroup( "Row1/Meta" )]
                [LabelWidth(100f)]
                [ShowIf("IsWeapon")]
                public WeaponType               weaponType;
                [VerticalGroup( "Row1/Meta" )]
                [LabelWidth(100f)]
                public bool                     isLongWeapon;
                [HorizontalGroup( "Row2" )]
                [VerticalGroup( "Row2/Left" )]
                [BoxGroup( "Row2/Left/Basic Stats", showLabel:true )]
                public int                      health;
                [VerticalGroup( "Row2/Left" )]
                [BoxGroup( "Row2/Left/Basic Stats" )]
                public int                      attack;
                [VerticalGroup( "Row2/Left" )]
                [BoxGroup( "Row2/Left/Basic Stats" )]
                public int                      magic;
                [VerticalGroup( "Row2/Left" )]
                [BoxGroup( "Row2/Left/Basic Stats" )]
                public int                      defence;
                [TitleGroup( "Passive Abilities" )]
                public PassiveAbility           passiveAbility;
                [TitleGroup( "Weapon Data" )]
                [ShowIf("IsWeapon")]
                public ElementalType            elementalType;
                /// <summary>
                /// Shown only for ranged weapons, meaning a Weapon part with the Ranged weapon
                /// type; hidden values stay serialized.
                /// </summary>
                [TitleGroup( "Weapon Data" )]
                [ShowIf("IsRangedWeapon")]
                public float                    attackRange;
                [TitleGroup( "Weapon Data" )]
                [ShowIf("IsRangedWeapon")]
                public ProjectileFiringPattern  projectileFiringPattern;
                [TitleGroup( "Weapon Data" )]
                [ShowIf("IsRangedWeapon")]
                public ProjectileLaunchParams   projectileLaunchParams;
                /// <summary>
                /// FormerlySerializedAs makes assets saved under the old field name nameTerm load
                /// their value into itemNameTerm.
                /// </summary>
                [Header( "[ Localization ]" )]
                [FormerlySerializedAs( "nameTerm" )]
                public string                   itemNameTerm;
                public int                      baseUpgradeCost;

                /// <summary>
                /// Both multipliers default to 1 on newly created assets and are shown only for
                /// ranged weapons.
                /// </summary>
                [TitleGroup( "Weapon Data" )]
                [ShowIf("IsRangedWeapon")]
                public float                    projectileSpeedMultiplier   = 1f;
                [TitleGroup( "Weapon Data" )]
                [ShowIf("IsRangedWeapon")]
                public float                    projectileDamageMultiplier  = 1f;
                #endregion


                #region Serializable Classes
                /// <summary>
                /// Stored inline on each item; the value of type decides which of the two value
                /// fields the inspector shows.
                /// </summary>
                [System.Serializable]
                public struct PassiveAbility {
                        public PassiveType              type;
                        /// <summary>
                        /// Hidden only for IncreaseRollDistance, which uses floatValue instead;
                        /// every other passive type shows intValue.
                        /// </summary>
                        [HideIf("type", PassiveType.IncreaseRollDistance)]
                        public int                      intValue;
                        [ShowIf("type", PassiveType.IncreaseRollDistance)]
                        public float                    floatValue;
                }
                #endregion


                #region Display Helpers
                /// <summary>
                /// IsRangedWeapon requires both a Weapon part and the Ranged weapon type, so a
                /// non-weapon item whose weaponType is left at Ranged still hides the projectile
                /// fields.
                /// </summary>
                bool IsWeapon() => partType == EquipmentPartType.Weapon;
                bool IsMeleeWeapon() => IsWeapon() && weaponType == WeaponType.Melee;
                bool IsRangedWeapon() => IsWeapon() && weaponType == WeaponType.Ranged;
                #endregion
        }
}
