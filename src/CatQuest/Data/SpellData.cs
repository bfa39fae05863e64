/*
 * Defines a spell as a database entry: casting rules, mana and upgrade costs, visuals, elemental
 * type, localized text, and lists of instant and over-time effects. InstantEffect describes one
 * effect whose visible fields depend on effectType, and OverTimeEffect wraps an InstantEffect with
 * a duration, tick count and tint. An effect of type SpellCast points at another SpellData, so
 * spells can nest. GetPrimaryEffect follows those links to find the effect that stands for the
 * spell, and GetSpellDescriptionColor picks the colour for its description text.
 */
namespace CatQuest.Data {
        using Sirenix.OdinInspector;
        using System.Collections.Generic;
        using UnityEngine;

        [System.Serializable]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Spells/SpellData/NewSpell", menuName = "CatQuest/Data/Spells/SpellData")]
        public class SpellData : BaseDatabaseEntry {
                //
                // Serialized Fields
                //
                public bool                             isPlayerSpell;
                [ShowIf("isPlayerSpell")]
                public int                              maxManaIncrease;
                public string                           spellName;
                public bool                             isActiveAfterDeath;
                public bool                             isFriendly;
                [ShowIf("isFriendly")]
                public FriendlyDirectCastType           directCastType;
                public bool                             isSpawnPositionRandom;
                public bool                             toFollowAfterCasted;
                public bool                             toCancelUponHit;
                public bool                             toCancelPreviousCast;
                [ShowIf("isSpawnPositionRandom")]
                public float                            randomSpawnRange;
                public int                              manaCost;
                public int                              baseUpgradeCost;
                public VFXData                          vfx;
                public Sprite                           icon;
                public ElementalType                    elementalType;
                public List<InstantEffect>              instantEffects;
                public List<OverTimeEffect>             overtimeEffects;
                public string                           spellDescription;
                public Sprite                           statIcon;
                [Header( "[ Localization ]" )]
                public string                           spellNameTerm;
                public string                           spellDescriptionTerm;
                [Header( "[ Casting tint ]" )]
                public Color                            casterTintColor;
                [ShowIf("isFriendly")]
                public Color                            spellDescriptionColor           = Color.white;
                [Header( "[ Companion ]" )]
                public float                            castChargeTime                  = 5f;

                //
                // Methods
                //
                public InstantEffect GetPrimaryEffect() {
                        // Instant effects are searched first, in list order, and the first one
                        // flagged primary wins. A SpellCast primary is replaced by the primary
                        // effect of the spell it casts, and this repeats through any chain of such
                        // spells. For example, a spell whose primary is a SpellCast of spell B
                        // returns B's own primary effect.
                        foreach(InstantEffect ie in instantEffects) {
                                if( ie.isPrimaryEffect ) {
                                        if( ie.effectType == SpellEffectType.SpellCast )
                                                return ie.spellData.GetPrimaryEffect();
                                        else
                                                return ie;
                                }
                        }

                        // Reached only when no instant effect is primary; the over-time effects
                        // are then checked the same way through their wrapped effect.
                        foreach(OverTimeEffect ot in overtimeEffects) {
                                if( ot.effect.isPrimaryEffect ) {
                                        if( ot.effect.effectType == SpellEffectType.SpellCast )
                                                return ot.effect.spellData.GetPrimaryEffect();
                                        else
                                                return ot.effect;
                                }
                        }

                        // Null when neither list has a primary effect, and also when a nested
                        // SpellCast spell has none, since that result is returned as it is.
                        return null;
                }

                public Color GetSpellDescriptionColor() {
                        // Friendly spells use their own description colour, white by default; all
                        // others take the colour UIUtils gives for the spell's element.
                        return isFriendly ?  spellDescriptionColor : UIUtils.GetTextColorForElement(elementalType);
                }
        }

        [System.Serializable]
        public class InstantEffect {
                public bool                             isPrimaryEffect;
                public SpellEffectType                  effectType;
                [ShowIf("effectType", SpellEffectType.Stat_Mod)]
                public StatModType                      modType;
                [ShowIf("effectType", SpellEffectType.SpellFlag)]
                public SpellFlags                       statusFlag;
                /// <summary>
                /// Hidden only for Knockback; every other effect type shows both value and
                /// valuePerLevel.
                /// </summary>
                [HideIf("effectType", SpellEffectType.Knockback)]
                public int                              value;
                [HideIf("effectType", SpellEffectType.Knockback)]
                public int                              valuePerLevel;        
                [ShowIf("effectType", SpellEffectType.LifeSteal)]
                public int                              lifeStealPrecentage;
                /// <summary>
                /// A nested spell edited inline in full; GetPrimaryEffect recurses into it when
                /// this effect is primary.
                /// </summary>
                [ShowIf("effectType", SpellEffectType.SpellCast)]
                [InlineEditor(InlineEditorModes.FullEditor, Expanded=true)]
                public SpellData                        spellData;
                [ShowIf("effectType", SpellEffectType.UnitFlag)]
                public UnitFlags                                   unitFlag;
        }

                [System.Serializable]
        public class OverTimeEffect {
                /// <summary>
                /// The wrapped effect's isPrimaryEffect flag is what GetPrimaryEffect checks for
                /// over-time effects.
                /// </summary>
                [SerializeField]
                public InstantEffect                    effect;
                public float                            duration;
                public int                              tick;
                public ColorData                        tint;
                /// <summary>
                /// Hidden while tick is 0, but its saved value remains.
                /// </summary>
                [HideIf("tick", 0)]
                public bool                             startWithTick;
        }
}
