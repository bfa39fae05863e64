/*
 * Holds the game's tunable settings as a Unity ScriptableObject asset, made through the editor's
 * Create menu, so one shared asset carries numbers and asset references. Top-level fields hold
 * single values. Related values sit in nested serializable classes, which Unity saves inside the
 * same asset. The Odin attributes only shape the inspector: boxes group fields, and asset-only and
 * asset-list attributes narrow what can be assigned. Every field in the Sounds box is checked by
 * NonNullSoundData, so an empty slot shows as an error. The only method is that check, and it is
 * reached by name from those attributes.
 */
using System;
using BehaviorDesigner.Runtime;
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using Sirenix.OdinInspector;

/// <summary>
/// The attribute adds a create command under the CatQuest Data Config submenu and offers fileName
/// as the default name for the new asset; each new asset starts from the field initializers below
/// and then keeps its own saved values.
/// </summary>
[CreateAssetMenu(menuName = "CatQuest/Data/Config/Game", fileName = "Assets/CQ2/Data/Config/NewGameConfig")]
[Serializable]
public class GameConfigData : ScriptableObject
{
    /// <summary>
    /// Development toggles are plain booleans that start false in a new asset; this class only
    /// stores them, so what each switch does depends on the code that reads it.
    /// </summary>
    [BoxGroup("Development")] public bool playersCannotDie;
    [BoxGroup("Development")] public bool noQuestPrereqs;
    [BoxGroup("Development")] public bool disableButtonHints;
    [BoxGroup("Development")] public bool disableReconciliationPrompt;

    /// <summary>
    /// The two player characters get separate UnitData references, matching the separate
    /// catPlayerHit and dogPlayerHit sounds further down.
    /// </summary>
    [BoxGroup("Player")] public UnitData catUnitData;
    [BoxGroup("Player")] public UnitData dogUnitData;
    /// <summary>
    /// Initializers such as this 1 only seed a newly created or reset asset; an existing asset
    /// keeps its saved value, so editing the number here does not change data already authored.
    /// </summary>
    [BoxGroup("Player")] public int manaRegenPerSwing = 1;

    [BoxGroup("Player")] public float acceleration = 15;
    /// <summary>
    /// Unlike acceleration, the default here is negative, so the sign is part of the stored value
    /// and survives retuning in the inspector only if it is entered again.
    /// </summary>
    [BoxGroup("Player")] public float deceleration = -100;
    [BoxGroup("Player")] public float rollDuration = 0.4f;

    /// <summary>
    /// The growth multipliers for players, monsters and equipment have no initializer, so a freshly
    /// created asset holds 0 for each until set in the inspector.
    /// </summary>
    [BoxGroup("Player Stat Growth")] public float playerHealthGrowthMultiplier;
    [BoxGroup("Player Stat Growth")] public float playerAttackGrowthMultiplier;
    [BoxGroup("Player Stat Growth")] public float playerMagicGrowthMultiplier;

    [BoxGroup("Monster Stat Growth")] public float monsterHealthGrowthMultiplier;
    [BoxGroup("Monster Stat Growth")] public float monsterAttackGrowthMultiplier;
    [BoxGroup("Monster Stat Growth")] public float monsterMagicGrowthMultiplier;

    [BoxGroup("Equipment Stat Growth")] public float equipmentHealthGrowthMultiplier;
    [BoxGroup("Equipment Stat Growth")] public float equipmentAttackGrowthMultiplier;
    [BoxGroup("Equipment Stat Growth")] public float equipmentMagicGrowthMultiplier;
    [BoxGroup("Equipment Stat Growth")] public float equipmentDefenseGrowthMultiplier;

    [BoxGroup("Monster Drop Growth")] public float expDropMultiplierPerLevel;
    [BoxGroup("Monster Drop Growth")] public float goldDropMultiplierPerLevel;

    /// <summary>
    /// Charge and attack values come in separate melee or normal and ranged or long variants, so
    /// retuning one weapon class leaves the other's fields untouched.
    /// </summary>
    [BoxGroup("Combat")] public float meleeWeaponChargeDuration;
    [BoxGroup("Combat")] public float rangedWeaponChargeDuration;
    [BoxGroup("Combat")] public float normalWeaponChargeRange;
    [BoxGroup("Combat")] public float normalWeaponAttackRange;
    [BoxGroup("Combat")] public float longWeaponChargeRange;
    [BoxGroup("Combat")] public float longWeaponAttackRange;
    /// <summary>
    /// Neither critical field carries a Range attribute, so the inspector accepts any float for the
    /// multiplier and the chance.
    /// </summary>
    [BoxGroup("Combat")] public float criticalDamageMultiplier;
    [BoxGroup("Combat")] public float criticalHitChance;
    [BoxGroup("Combat")] public float normalWeaponChargeDistance;
    [BoxGroup("Combat")] public float rangedWeaponChargeDistance;
    [BoxGroup("Combat")] public float coopHealthModifier;

    /// <summary>
    /// Each hit outcome has its own CombatTextAnimation, mirroring the normal, strong, weak and
    /// shielded split used by the VFX and sound fields below.
    /// </summary>
    [BoxGroup("Combat Text System")] public CombatTextAnimation damageTextAnimation;
    [BoxGroup("Combat Text System")] public CombatTextAnimation strongDamageTextAnimation;
    [BoxGroup("Combat Text System")] public CombatTextAnimation weakDamageTextAnimation;
    [BoxGroup("Combat Text System")] public CombatTextAnimation shieldedDamageTextAnimation;
    [BoxGroup("Combat Text System")] public CombatTextAnimation damageTakenTextAnimation;
    [BoxGroup("Combat Text System")] public CombatTextAnimation noManaTextAnimation;

    [BoxGroup("Collectibles Text System")] public CombatTextAnimation goldTakenAnimation;
    [BoxGroup("Collectibles Text System")] public CombatTextAnimation xpTakenAnimation;
    [BoxGroup("Collectibles Text System")] public CombatTextAnimation healTextAnimation;
    [BoxGroup("Collectibles Text System")] public CombatTextAnimation manaTextAnimation;
    [BoxGroup("Collectibles Text System")] public CombatTextAnimation catnapTextAnimation;

    /// <summary>
    /// AssetsOnly makes the inspector accept only project assets, so a VFXData object that lives in
    /// a scene cannot be dropped into these slots.
    /// </summary>
    [BoxGroup("VFX"), AssetsOnly] public VFXData hitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData criticalHitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData weakHitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData spellHitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData strongSpellHitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData weakSpellHitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData shieldedHitVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData deathVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData flamepurrVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData lightnyanVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData freezepawVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData healpawVFXData;
    /// <summary>
    /// The Enemy variants of the three spell effects are assets separate from the player versions
    /// above, so both sets need assigning.
    /// </summary>
    [BoxGroup("VFX"), AssetsOnly] public VFXData flamepurrEnemyVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData lightnyanEnemyVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData freezepawEnemyVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData levelUpVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData healVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData reviveVFXData;
    [BoxGroup("VFX"), AssetsOnly] public VFXData manaVFXData;

    /// <summary>
    /// hitStopAnimatorSpeed is a float speed, while the two hit-stop lengths are counted in whole
    /// frames rather than seconds.
    /// </summary>
    [BoxGroup("GameFeel Hit Stop")] public float hitStopAnimatorSpeed;
    [BoxGroup("GameFeel Hit Stop")] public int normalHitStopFrames;
    [BoxGroup("GameFeel Hit Stop")] public int criticalHitStopFrames;

    [BoxGroup("Colors")] public ColorData monsterGetHitFlashColor;
    [BoxGroup("Colors")] public ColorData monsterSkillCastFlashColor;

    [BoxGroup("Panel System")] public PanelSystemData panelSystemData;
    [BoxGroup("Panel System")] public PassiveTextData passiveTextData;
    
    /// <summary>
    /// The controller prefab slot has no AssetsOnly or AssetList attribute, unlike the behaviour
    /// tree fields that follow.
    /// </summary>
    [BoxGroup("BehaviourTrees")] public GameObject behaviorTreeControllerPrefab;
    /// <summary>
    /// With this Path, Odin offers the ExternalBehaviorTree assets found under that project folder
    /// as the choices for the slot.
    /// </summary>
    [BoxGroup("BehaviourTrees"), AssetList(Path = "CQ2/Data/BehaviourTrees")]
    public ExternalBehaviorTree companionBehaviour;
    [BoxGroup("BehaviourTrees"), AssetList(Path = "CQ2/Data/BehaviourTrees")]
    public ExternalBehaviorTree playerBehaviour;
    [BoxGroup("BehaviourTrees"), AssetList(Path = "CQ2/Data/BehaviourTrees")]
    public ExternalBehaviorTree monsterBehaviour;
    [BoxGroup("BehaviourTrees"), AssetList(Path = "CQ2/Data/BehaviourTrees")]
    public ExternalBehaviorTree npcMoverBehaviour;
    
    /// <summary>
    /// ValidateInput names NonNullSoundData as a string, so Odin finds the method by name; renaming
    /// it without updating every one of these strings stops the check. The null message leaves
    /// Odin's default text, shown as an error box.
    /// </summary>
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData monsterHit;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData strongMonsterHit;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData weakMonsterHit;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData shieldedHit;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData monsterDeath;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData dragonDeath;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData catPlayerHit;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData dogPlayerHit;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData goldPickUp;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData expPickUp;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData levelUp;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData catnapHeal;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData questCompleteChime;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData dialogBeep;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData messagePanelAppearSFX;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData fullscreenMessagePanelAppearSFX;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData weakSpellHitSFXData;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData strongSpellHitSFXData;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData normalSpellHitSFXData;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData emojiAppearSFX;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData getItemEpicSFXData;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData friendlyReviveSFX;
    [BoxGroup("Sounds"), ValidateInput("NonNullSoundData", null, InfoMessageType.Error)]
    public SoundData manaPawSFX;

    /// <summary>
    /// ShakePreset is the ProCamera2D shake type; the three strengths are kept as three separate
    /// preset assets.
    /// </summary>
    [BoxGroup("Camera Shakes")]
    public ShakePreset lightCameraShake;
    [BoxGroup("Camera Shakes")]
    public ShakePreset mediumCameraShake;
    [BoxGroup("Camera Shakes")]
    public ShakePreset strongCameraShake;

    /// <summary>
    /// Fields without a BoxGroup, such as these nested settings objects, are drawn by Odin outside
    /// the named boxes above.
    /// </summary>
    public CameraPresets cameraPresets;
    public WorldGridPresets worldGridPresets;

    /// <summary>
    /// Counts and rates here are ints while the interval, health percentages and distance are
    /// floats; reviveInvulDuration is the only field in the box with a default, 5.
    /// </summary>
    [BoxGroup("Companion System")] public int reviveCountRequired;
    [BoxGroup("Companion System")] public float reviveCountInterval;
    [BoxGroup("Companion System")] public int normalReviveRate;
    [BoxGroup("Companion System")] public int outOfCombatReviveRate;
    [BoxGroup("Companion System")] public float normalReviveHealthPercentage;
    [BoxGroup("Companion System")] public float outOfCombatReviveHealthPercentage;
    [BoxGroup("Companion System")] public int closeFriendReviveRate;
    [BoxGroup("Companion System")] public float closeFriendReviveDistance;
    [BoxGroup("Companion System")] public float reviveInvulDuration = 5;

    /// <summary>
    /// No attribute links the values of each min and max pair, so the inspector accepts a minimum
    /// larger than its maximum for attack count or delay.
    /// </summary>
    [BoxGroup("Companion")] public int  companionAttacksMin;
    [BoxGroup("Companion")] public int  companionAttacksMax;
    [BoxGroup("Companion")] public float companionAttackDelayMin;
    [BoxGroup("Companion")] public float companionAttackDelayMax;
    [BoxGroup("Companion")] public float companionAttackAvoidance;
    
    public CameraTransitions cameraTransitions;
    public Prefabs prefabs;
    public Sounds sounds;

    public Animations animations;
    public Colors colors;
    public Scenes scenes;
    public VFXDataReferences vFX;
    [BoxGroup("Equipment")] public SpellEquipmentTester spellEquipTester;
    [BoxGroup("Equipment")] public EquipmentAnimation equipmentAnimation;
    [BoxGroup("Royal Arts")] public RoyalArtsSettings royalArtsSettings;
    public MonsterAnimatorControllers monsterAnimatorControllers;
    public WeaponSettings weaponSettings;
    public Skins skins;
    public GlobalSpikeTrapSettings globalSpikeTrapSettings;
    public GlobalTurretSettings globalTurretSettings;
    public GraphicsSettings graphicsSettings;
    public FullManaFeedback fullManaFeedback;

    /// <summary>
    /// waterWalkingSpdMod and rangedWeaponHPReductionPercentage sit loose among the settings
    /// objects, outside any box and with no range limit.
    /// </summary>
    public float waterWalkingSpdMod;
    public UnitViewSquashSettings unitViewSquashSettings;
    public MapPanningSettings mapPanningSettings;
    public CompanionSettings companionSettings;
    public float rangedWeaponHPReductionPercentage;
    public MonsterSettings monsterSettings;
    public QuestSettings questSettings;
    public Keys keys;
    /// <summary>
    /// InlineEditor draws the referenced ColorConfigData asset's own inspector inside this one;
    /// edits made there are saved to that separate asset, not to this config.
    /// </summary>
    [InlineEditor] public ColorConfigData colorConfigData;
    public InterfaceSettings interfaceSettings;
    /// <summary>
    /// Returns false only when the slot compares equal to null, which makes Odin draw the error
    /// under the field; it is private and is reached solely through the ValidateInput strings.
    /// </summary>
    bool NonNullSoundData(SoundData data)
    {
        return data != null;
    }
    
    /// <summary>
    /// One CameraPreset is stored per device class; this class does not choose among them, so the
    /// choice lies with whatever reads these fields.
    /// </summary>
    [Serializable]
    public class CameraPresets
    {
        public CameraPreset SmallMobileDevice;
        public CameraPreset LargeMobileDevice;
        public CameraPreset NXHandheld;
        public CameraPreset NXDocked;
        public CameraPreset Console;
        public CameraPreset iPhoneX;
    }
    
    /// <summary>
    /// Only a mobile grid preset is held here.
    /// </summary>
    [Serializable]
    public class WorldGridPresets
    {
        public WorldGridPreset mobileWorldGridPreset;
    }

    /// <summary>
    /// Each transition is its own CameraTransitionData; the boss death has separate fade-in and
    /// fade-out entries.
    /// </summary>
    [Serializable]
    public class CameraTransitions
    {
        public CameraTransitionData dungeon;
        public CameraTransitionData deathOfBossFadeIn;
        public CameraTransitionData deathOfBossFadeOut;
        public CameraTransitionData returnToTitle;
    }

    /// <summary>
    /// Every prefab slot is AssetsOnly, so scene instances cannot be assigned and each entry
    /// references a project asset.
    /// </summary>
    [Serializable]
    public class Prefabs
    {
        [BoxGroup("View Controller"), AssetsOnly]
        public GameObject unitViewController;
        [BoxGroup("View Controller"), AssetsOnly]
        public GameObject spellViewController;

        [BoxGroup("Cave Objects"), AssetsOnly]
        public GameObject spikeTrap;
        [BoxGroup("Cave Objects"), AssetsOnly]
        public GameObject spike;
        [BoxGroup("Cave Objects"), AssetsOnly]
        public GameObject caveChest;

        [BoxGroup("Collectible"), AssetsOnly]
        public GameObject gold;
        [BoxGroup("Collectible"), AssetsOnly]
        public GameObject exp;

        [BoxGroup("World UI"), AssetsOnly]
        public GameObject worldButton;
        [BoxGroup("World UI"), AssetsOnly]
        public GameObject reviveBar;
        [BoxGroup("World UI"), AssetsOnly]
        public GameObject healthBar;
        [BoxGroup("World UI"), AssetsOnly]
        public GameObject playerArrow;
        [BoxGroup("World UI"), AssetsOnly]
        public GameObject reviveCircle;

        [BoxGroup("Combat Tell"), AssetsOnly]
        public GameObject attackTell;

        [BoxGroup("Combat Text"), AssetsOnly]
        public GameObject combatText;

        [BoxGroup("Target Tracker"), AssetsOnly]
        public GameObject tracker;

        [BoxGroup("Standalone GUI"), AssetsOnly]
        public GameObject fullscreenImagePanelPrefab;
    }

    /// <summary>
    /// Unlike the outer Sounds box, none of these fields runs NonNullSoundData, so an empty slot
    /// raises no inspector error; the Projectile, Chest, Footstep and later groups also drop
    /// AssetsOnly.
    /// </summary>
    [Serializable]
    public class Sounds
    {
        [BoxGroup("BGM"), AssetsOnly]
        public SoundData title;
        [BoxGroup("BGM"), AssetsOnly]
        public SoundData environmentSpecificOverworld;
        [BoxGroup("BGM"), AssetsOnly]
        public SoundData mainOverworld;
        [BoxGroup("BGM"), AssetsOnly]
        public SoundData mainOverworldDesert;

        [BoxGroup("Ambience"), AssetsOnly]
        public SoundData overworldAmbience;

        [BoxGroup("Chimes"), AssetsOnly]
        public SoundData gameOver;

        [BoxGroup("Cave"), AssetsOnly]
        public SoundData caveTransition;
        [BoxGroup("Cave"), AssetsOnly]
        public SoundData spikeTrapActivate;

        [BoxGroup("UI"), AssetsOnly]
        public SoundData worldUIButtonPress;

        [BoxGroup("Combat"), AssetsOnly]
        public SoundData noMana;

        [BoxGroup("Projectile")]
        public SoundData weakProjectileHit;
        [BoxGroup("Projectile")]
        public SoundData normalProjectileHit;
        [BoxGroup("Projectile")]
        public SoundData strongProjectileHit;

        [BoxGroup("Chest")]
        public SoundData chestChime;
        [BoxGroup("Chest")]
        public SoundData getItem;
        [BoxGroup("Chest")]
        public SoundData getItemEpic;
        
        [BoxGroup("Footstep")]
        public SoundData grasslandFootstep;
        [BoxGroup("Footstep")]
        public SoundData desertFootstep;
        [BoxGroup("Footstep")]
        public SoundData waterFootstep;
        [BoxGroup("Footstep")]
        public SoundData spaceFootstep;
        
        [BoxGroup("Prologue and Intro")]
        public SoundData skip;
        
        [BoxGroup("Giant and Boss")]
        public SoundData bossGrowl;
    }

    /// <summary>
    /// Giants and giant bosses have separate death fade times, each a plain float.
    /// </summary>
    [Serializable]
    public class Animations
    {
        public float giantDeathFadeTime;
        public float giantBossDeathFadeTime;
    }

    [Serializable]
    public class Colors
    {
        public ColorData catnapHealFlash;
        public ColorData noManaFlash;
        public ColorData revivingState;
        public ColorData normalHealFlash;
        public ColorData levelUpFlash;
    }

    [Serializable]
    public class Scenes
    {
        public SceneData mainOverworld;
        public SceneData title;
        public SceneData intro;
    }

    /// <summary>
    /// A generic footstep effect is kept alongside the grassland, desert and water ones, all
    /// restricted to project assets.
    /// </summary>
    [Serializable]
    public class VFXDataReferences
    {
        [AssetsOnly]
        public VFXData dragonDeath;
        [AssetsOnly]
        public VFXData grasslandFootstep;
        [AssetsOnly]
        public VFXData desertFootstep;
        [AssetsOnly]
        public VFXData footstep;
        [AssetsOnly]
        public VFXData waterFootstep;
    }

    /// <summary>
    /// Holds a humanoid skin asset for each of the two player characters.
    /// </summary>
    [Serializable]
    public class SpellEquipmentTester
    {
        public UnitSkinData_Humanoid catNakedSkin;
        public UnitSkinData_Humanoid dogNakedSkin;
    }

    /// <summary>
    /// Pairs simple melee and ranged weapon data with three animator controllers, keeping the long
    /// weapon melee controller separate from the normal melee one.
    /// </summary>
    [Serializable]
    public class EquipmentAnimation
    {
        public SimpleMeleeWeaponItemData meleeData;
        public SimpleRangedWeaponItemData rangedData;

        public RuntimeAnimatorController meleeAnimatorController;
        public RuntimeAnimatorController rangedAnimatorController;
        public RuntimeAnimatorController longWeaponMeleeAnimatorController;
    }

    /// <summary>
    /// royalSmashHitChance has no Range attribute, so the inspector does not bound it.
    /// </summary>
    [Serializable]
    public class RoyalArtsSettings
    {
        public SpellData rollAttack;
        public SpellData royalSmash;
        public float royalSmashHitChance;
    }

    [Serializable]
    public class MonsterAnimatorControllers
    {
        public RuntimeAnimatorController basic;
        public RuntimeAnimatorController basicShooter;
        public RuntimeAnimatorController flying;
        public RuntimeAnimatorController flyingShooter;
        public RuntimeAnimatorController flying2;
        public RuntimeAnimatorController flying2Shooter;
        public RuntimeAnimatorController water;
        public RuntimeAnimatorController waterShooter;
        public RuntimeAnimatorController shooter;
        public RuntimeAnimatorController dragon;
        public RuntimeAnimatorController dragonShooter;
        public RuntimeAnimatorController humanoid;
        public RuntimeAnimatorController humanoidShooter;
    }

    /// <summary>
    /// The two logical weapons are full WeaponItemData references, and the long weapon damage
    /// multiplier sits beside them.
    /// </summary>
    [Serializable]
    public class WeaponSettings
    {
        public WeaponItemData logicalMeleeWeapon;
        public WeaponItemData logicalRangedWeapon;
        public float longWeaponDamageMultiplier;
    }

    [Serializable]
    public class Skins
    {
        public SkinData grasslandGold;
        public SkinData grasslandExp;
        public SkinData desertGold;
        public SkinData desertExp;
        public SkinData dungeonGold;
        public SkinData dungeonExp;
    }

    /// <summary>
    /// Range(0, 1) gives these fields a 0 to 1 slider, so a value of 25 cannot be entered there and
    /// fractions such as 0.25 are used; the attribute limits only the inspector, not code that
    /// assigns the field.
    /// </summary>
    [Serializable]
    public class GlobalSpikeTrapSettings
    {
        [Range(0, 1)]
        public float percentageDamageToPlayer;
        [Range(0, 1)]
        public float percentageDamageToEnemy;
    }

    /// <summary>
    /// The same 0 to 1 slider rule applies here; turret settings add one TurretTrapSettings per
    /// location, tomb and ruins.
    /// </summary>
    [Serializable]
    public class GlobalTurretSettings
    {
        [Range(0, 1)]
        public float percentageDamageToPlayer;
        [Range(0, 1)]
        public float percentageDamageToEnemy;

        public TurretTrapSettings tombTurretSettings;
        public TurretTrapSettings ruinsTurretSettings;
    }

    /// <summary>
    /// One GraphicsSettingsPreset is kept for each platform group; Switch keeps its capitalised
    /// field name.
    /// </summary>
    [Serializable]
    public class GraphicsSettings
    {
        public GraphicsSettingsPreset mobile;
        public GraphicsSettingsPreset console;
        public GraphicsSettingsPreset tvOS;
        public GraphicsSettingsPreset Switch;
    }

    /// <summary>
    /// tintColor is a plain Color with no initializer, while the sound and effect slots are limited
    /// to project assets.
    /// </summary>
    [Serializable]
    public class FullManaFeedback
    {
        public Color tintColor;
        [AssetsOnly]
        public SoundData sfx;
        [AssetsOnly]
        public VFXData vfx;
    }

    /// <summary>
    /// Defaults are 1.4 on x, 0.6 on y and 0.1 for duration, with Ease.InOutElastic, the DOTween
    /// curve that oscillates around its start and end.
    /// </summary>
    [Serializable]
    public class UnitViewSquashSettings
    {
        public float xAmount = 1.4f;
        public float yAmount = 0.6f;
        public float duration = 0.10f;
        public Ease easeType = Ease.InOutElastic;
    }

    /// <summary>
    /// Bounds are a Vector2 pair with no default; the console multipliers default to 0.25 for x and
    /// 0.15 for y, one per axis.
    /// </summary>
    [Serializable]
    public class MapPanningSettings
    {
        public Vector2 minBounds;
        public Vector2 maxBounds;
        public float consoleMultiplierX = 0.25f;
        public float consoleMultiplierY = 0.15f;
    }
    
    /// <summary>
    /// Teleport distances are split by combat state, with a separate delay value beside them.
    /// </summary>
    [Serializable]
    public class CompanionSettings
    {
        public float inCombatTeleportDistance;
        public float outOfCombatTeleportDistance;
        public float exitCombatDelay;
    }

    /// <summary>
    /// A single int difference value, with no range limit.
    /// </summary>
    [Serializable]
    public class MonsterSettings
    {
        public int highLevelMonsterDifference;
    }

    /// <summary>
    /// Difficulty is nested inside QuestSettings and holds five int tiers, all 0 in a new asset.
    /// </summary>
    [Serializable]
    public class QuestSettings
    {
        public Difficulty difficulty;
        [Serializable]
        public class Difficulty
        {
            public int tier1;
            public int tier2;
            public int tier3;
            public int tier4;
            public int tier5;
        }
    }

    /// <summary>
    /// Holds one KeyID, the golden key.
    /// </summary>
    [Serializable]
    public class Keys
    {
        public KeyID goldenKey;
    }
    
    /// <summary>
    /// A single float with no default or range limit.
    /// </summary>
    [Serializable]
    public class InterfaceSettings
    {
        public float redMarkerMaxScale;
    }
}
