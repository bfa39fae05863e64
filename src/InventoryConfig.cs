/*
 * Stores the inventory, upgrade panel and menu settings as fields of one ScriptableObject asset
 * that callers read directly; nothing here computes. The nested Serializable classes group
 * settings that belong to a single screen or prompt, such as the title scene, settings menu, sort
 * tabs, page indicator and touch UI. Each group is held inline in the asset through the matching
 * field at the end of the class.
 */
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Looks and sounds of the inventory, upgrade panels and menus, shared through Instance.
/// </summary>
public class InventoryConfig : SingletonScriptableObject<InventoryConfig>
{
    /// <summary>
    /// Without System.Serializable, Unity would neither save nor show the titleScene field that
    /// holds this class.
    /// </summary>
    [System.Serializable]
    public class TitleSceneSettings
    {
        /// <summary>
        /// The three colours cover the three states a title entry can be drawn in.
        /// </summary>
        public Color enabledColor;
        public Color selectedColor;
        public Color disabledColor;
    }

    [System.Serializable]
    public class SettingsMenuSettings
    {
        public Color normalItemColor;
        public Color selectedItemColor;
        /// <summary>
        /// Least time in seconds between two volume sample sounds.
        /// </summary>
        public float sfxSoundThrottle;
        /// <summary>
        /// The scene data and camera transition are kept with the settings menu's colours and sound
        /// throttle in one group.
        /// </summary>
        public SceneData titleSceneData;
        public CameraTransitionData cameraTransitionData;
    }

    /// <summary>
    /// Holds the active and inactive sprites and the enabled and disabled colours for the sort
    /// tabs.
    /// </summary>
    [System.Serializable]
    public class SortSettings
    {
        public Sprite tabActiveSprite;
        public Sprite tabInactiveSprite;
        public Color tabEnabledColor;
        public Color tabDisabledColor;
    }

    /// <summary>
    /// Holds one sprite for the selected page dot and one for every other dot.
    /// </summary>
    [System.Serializable]
    public class PageIndicatorSettings
    {
        public Sprite selectedSprite;
        public Sprite normalSprite;
    }

    /// <summary>
    /// Ease is DOTween's easing type, so these fields describe tweens for the equip animation: a
    /// movement and a fade, each with its own duration and curve, plus a fade delay.
    /// </summary>
    [System.Serializable]
    public class EquipAnimationConfig
    {
        public float movementDuration;
        public Ease movementEasing;
        public float fadeDuration;
        public Ease fadeEasing;
        public float fadeDelay;
    }

    /// <summary>
    /// Holds the sounds for confirming or cancelling a controller assignment.
    /// </summary>
    [System.Serializable]
    public class ControllerPromptSettings
    {
        public SoundData assignmentSuccessSFX;
        public SoundData assignmentCancelSFX;
    }

    [System.Serializable]
    public class ReconciliationPromptSettings
    {
        public SoundData buttonSFX;
        public SoundData positiveButtonSFX;
    }

    [System.Serializable]
    public class TouchUISettings
    {
        public VFXData noControlVFX;
    }

    /// <summary>
    /// Holds the colours for the active and inactive character, plus the time used to move between
    /// them.
    /// </summary>
    public Color activeCharacterColor;
    public Color inactiveCharacterColor;
    public float activeTransitionTime;

    public SoundData buttonSFX;
    public SoundData buttonNegativeSFX;
    public SoundData selectionChangedSFX;
    public SoundData pageChangedSFX;
    public SoundData tabChangedSFX;
    public SoundData zoomSFX;
    public SoundData sfxVolumeSample;
    public SoundData inventoryOpenedSFX;
    public SoundData inventoryClosedSFX;
    public SoundData equipmentEquippedSFX;
    public SoundData equipmentUnequippedSFX;
    public SoundData spellEquippedSFX;
    public SoundData spellUnequippedSFX;

    /// <summary>
    /// Holds one default skin and one render texture per character, cat and dog.
    /// </summary>
    public UnitSkinData_Humanoid catDefaultSkinData;
    public UnitSkinData_Humanoid dogDefaultSkinData;
    public RenderTexture catRenderTexture;
    public RenderTexture dogRenderTexture;

    public Sprite catEquippedButtonBox;
    public Sprite dogEquippedButtonBox;
    public Sprite twoPlayerP1Cursor;
    public Sprite twoPlayerP2Cursor;
    public Sprite gridCellEquippedSprite;
    public Sprite gridCellUnequippedSprite;
    public Sprite equipButtonSprite;
    public Sprite unequipButtonSprite;

    /// <summary>
    /// Holds the text colours for positive and negative values.
    /// </summary>
    public Color positiveValueTextColor;
    public Color negativeValueTextColor;

    /// <summary>
    /// There is one icon and one colour for each of six elements, listed in the same order in both
    /// blocks.
    /// </summary>
    public Sprite physicalElementIcon;
    public Sprite fireElementIcon;
    public Sprite iceElementIcon;
    public Sprite lightningElementIcon;
    public Sprite arcaneElementIcon;
    public Sprite royalElementIcon;
    public Color physicalElementColor;
    public Color fireElementColor;
    public Color iceElementColor;
    public Color lightningElementColor;
    public Color arcaneElementColor;
    public Color royalElementColor;

    /// <summary>
    /// These prefabs are the inventory and upgrade panel view controllers.
    /// </summary>
    public GameObject inventoryViewControllerPrefab;
    public GameObject upgradePanelViewControllerPrefab;

    /// <summary>
    /// The grouped settings above live on the asset through these fields.
    /// </summary>
    public TitleSceneSettings titleScene;
    public SettingsMenuSettings settingsMenu;
    public SortSettings sortSettings;
    public PageIndicatorSettings pageIndicator;
    public EquipAnimationConfig equipAnimationConfig;
    public ControllerPromptSettings controllerPromptSettings;
    public ReconciliationPromptSettings reconciliationPromptSettings;
    public TouchUISettings touchUI;
}
