using System;
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif
using Sirenix.OdinInspector;

namespace CatQuest.Data
{
    [Serializable, CreateAssetMenu(menuName = "CatQuest/Data/Units/Unit Template", fileName = C.ASSETS_DIR + "CQ2/Data/Units/Templates/NewUnit_Template")]
    public sealed class UnitData : ScriptableObject
    {
        [BoxGroup("Identity")]
        public new string name;
        [BoxGroup("Stats")]
        public int health;
        [BoxGroup("Stats")]
        public int mana;
        [BoxGroup("Stats")]
        public int attack;
        [BoxGroup("Stats")]
        public int magic;
        [BoxGroup("Stats"), HideInInspector]
        public int defence = 0;
        [BoxGroup("Stats")]
        public float moveSpeed;
        [BoxGroup("Stats")]
        public float rollDistance;

        [BoxGroup("Monster Stat Growth")]
        public bool overrideGrowthMultipliers;
        [BoxGroup("Monster Stat Growth"), ShowIf("overrideGrowthMultipliers")]
        public float healthGrowthMultiplier;
        [BoxGroup("Monster Stat Growth"), ShowIf("overrideGrowthMultipliers")]
        public float attackGrowthMultiplier;
        [BoxGroup("Monster Stat Growth"), ShowIf("overrideGrowthMultipliers")]
        public float magicGrowthMultiplier;

        [BoxGroup("Appearance", order:1)]
        public Vector2 size;
        [BoxGroup("Appearance", order:1), FormerlySerializedAs("size")]
        public float scale;
        [BoxGroup("Appearance", order:1), ValueDropdown("UnitPrefabs"), ValidateInput("ValidateNonNullPrefab", "Prefab cannot be NULL!", InfoMessageType.Error)]
        public GameObject prefab;
        [BoxGroup("Appearance", order:1), ValueDropdown("UnitSkins")]
        public UnitSkinData skin;

        [BoxGroup("Clickbox", order:2), FormerlySerializedAs("size"), HideInInspector]
        public Vector2 clickboxSize;
        [BoxGroup("Clickbox", order:2)]
        public float clickboxRadius = 0.5f;
        [BoxGroup("Clickbox", order:2)]
        public float clickboxOffset;

        [BoxGroup("Physics")]
        public float moverSize;
        [BoxGroup("Physics")]
        public float hitboxSize;

        [BoxGroup("Combat")]
        public bool isRanged;
        [BoxGroup("Combat"), ValidateInput("GreaterThanZero")]
        public float attackRange;
        [BoxGroup("Combat")]
        public float attackInterval;
        [BoxGroup("Combat"), ShowIf("isRanged")]
        public ProjectileFiringPattern projectileFiringPattern;
        [BoxGroup("Combat"), ShowIf("isRanged")]
        public ProjectileLaunchParams projectileLaunchParams;
        [BoxGroup("Combat"), ShowIf("isRanged")]
        public float projectileSpeedMultiplier = 1.0f;
        [BoxGroup("Combat"), ShowIf("isRanged")]
        public float projectileDamageMultiplier = 1.0f;
        [BoxGroup("Combat"), FormerlySerializedAs("sensorRadius"), Tooltip("The radius within which the unit enters combat.")]
        public float aggroRadius;
        [BoxGroup("Combat"), Tooltip("The radius within which the unit remains in combat.")]
        public float sensorRadius;
        [BoxGroup("Combat")]
        public float fleeRadius;

        [BoxGroup("Combat")]
        public float rollInterval;

        [BoxGroup("Combat")]
        public int fireElementResistance;
        [BoxGroup("Combat")]
        public int iceElementResistance;
        [BoxGroup("Combat")]
        public int lightningElementResistance;
        [BoxGroup("Combat")]
        public int arcaneElementResistance;
        [BoxGroup("Combat")]
        public int physicalResistance;
        [BoxGroup("Combat")]
        public int royalResistance;

        [BoxGroup("Combat")]
        public ElementalType elementalType;


        [BoxGroup("Drops")]
        public int baseExpDrop;

        [BoxGroup("Drops")]
        public int baseGoldDrop;

        [BoxGroup("Drops")]
        public int numberExpOrbsDropped;

        [BoxGroup("Drops")]
        public int numberGoldOrbsDropped;

        [BoxGroup("SFX")]
        public SoundData onGetHitSFX;
        [BoxGroup("SFX")]
        public SoundData onGetKilledSFX;
        [BoxGroup("SFX")]
        public SoundData onAttackHitSFX;

        [BoxGroup("Combat"), TableList]
        public List<MonsterSpellCastData> castSpells = new List<MonsterSpellCastData>();

        public UnitConstraints unitConstraints;
        public bool overrideAnimator;

        [Serializable] public class MonsterSpellCastData
		{
            public SpellData spell;
            public int level = 1;
            public float interval = 3f;
        }

        [ShowIf("overrideAnimator")]
        public AnimatorOverrideController animatorOverrideController;

        [BoxGroup("DeathAnimation")]
        public bool isGiant;
        [BoxGroup("DeathAnimation")]
        public bool isBoss;

#if UNITY_EDITOR
        private void Reset()
        {
            prefab = (GameObject) EditorGUIUtility.Load("Assets/CQ2/Prefabs/Units/_Common/CommonUnit.prefab");
            skin = (UnitSkinData) EditorUtil.LoadAtFirstPath(C.ASSETS_DIR + "CQ2/Data/Units/Skins/Default (Basic)", "Sally.asset");
        }
#endif
    }
}
