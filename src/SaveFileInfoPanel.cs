/*
 * Menu item that shows one save slot: device name, save time, level, and cat and dog character
 * previews dressed in the saved equipment. SetData fills it from a saved game, and SetEmptyData
 * shows a placeholder with grayed previews. Pointer clicks and the Submit UI action both dispatch
 * OnMenuItemSubmit with this panel and its saved game, which is null for an empty slot. UpdateView
 * reacts to selection by recolouring text, toggling the button hint and looping a glow fade. Show
 * and Hide switch the character renderer on and off.
 */
using System.Collections.Generic;
using CatQuest.Data;
using DG.Tweening;
using I2.Loc;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SaveFileInfoPanel : InventoryMenuItem
{
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private TextMeshProUGUI deviceName;
    [SerializeField]
    private TextMeshProUGUI lastSaveDate;
    [SerializeField]
    private TextMeshProUGUI level;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Image panel;
    [SerializeField]
    private ButtonHint buttonHint;
    [SerializeField]
    private RawImage catImage;
    [SerializeField]
    private RawImage dogImage;
    [SerializeField]
    private CharacterRenderCamera catRenderCamera;
    [SerializeField]
    private CharacterRenderCamera dogRenderCamera;
    [SerializeField]
    private Image glow;
    [SerializeField]
    private AnimatedButton animatedButton;
    [SerializeField]
    private InventoryCharacterRenderer characterRenderer;

    /// <summary>
    /// Listeners receive both this panel and the saved game, so a caller can respond through the
    /// panel, for example with PlayNegativeSubmit.
    /// </summary>
    public Relay<SaveFileInfoPanel, SavedGame> OnMenuItemSubmit = new Relay<SaveFileInfoPanel, SavedGame>();

    /// <summary>
    /// Set by SetData and set to null by SetEmptyData; Submit passes it on unchanged.
    /// </summary>
    private SavedGame savedGame;

    /// <summary>
    /// The panel starts with an invisible glow and a disabled character renderer until Show is
    /// called. It also turns off the animated button's own update.
    /// </summary>
    private void Awake()
    {
        glow.SetAlpha(0.0f);
        this.characterRenderer.Disable();

        this.animatedButton.enableButtonUpdate = false;
    }

    public void SetData(SavedGame savedGame)
    {
        this.savedGame = savedGame;
        this.deviceName.text = savedGame.metadata.deviceName;
        // The "G" format gives the short date plus the long time in the current culture.
        this.lastSaveDate.text = savedGame.metadata.modificationDate.ToString("G", System.Globalization.CultureInfo.CurrentCulture);
        this.level.text = string.Format(ScriptLocalization.Script.LEVEL_FORMAT, savedGame.level);

        // Each list must hold at least three entries, because Equip indexes 0 to 2.
        Equip(catRenderCamera, savedGame.catEquipment);
        Equip(dogRenderCamera, savedGame.dogEquipment);

        // White leaves the previews untinted; SetEmptyData grays them instead.
        this.catImage.color = Color.white;
        this.dogImage.color = Color.white;

    }

    public void SetEmptyData()
    {
        this.savedGame = null;
        this.deviceName.text = string.Empty;
        this.lastSaveDate.text = string.Empty;
        // The level line shows a localized empty-slot text instead of a number.
        this.level.text = ScriptLocalization.Script.SAVEDGAME_EMPTY;

        ResetEquip(catRenderCamera);
        ResetEquip(dogRenderCamera);

        this.catImage.color = Color.gray;
        this.dogImage.color = Color.gray;
    }

    public void Show()
    {
        this.characterRenderer.Enable();
    }

    public void Hide()
    {
        this.characterRenderer.Disable();
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so disabling and re-enabling the panel
    /// never leaves duplicate handlers on the panel's pointer relays. Default skins are also
    /// reapplied on every enable.
    /// </summary>
    private void OnEnable()
    {
        this.panel.OnPointerEnterAsRelay().AddListener(panel_OnPointerEnter);
        this.panel.OnPointerExitAsRelay().AddListener(panel_OnPointerExit);
        this.panel.OnPointerClickAsRelay().AddListener(panel_OnPointerClick);
        this.panel.OnPointerDownAsRelay().AddListener(panel_OnPointerDown);
        this.panel.OnPointerUpAsRelay().AddListener(panel_OnPointerUp);
        
        this.catRenderCamera.SetDefaultSkinData(SingletonScriptableObject<InventoryConfig>.Instance.catDefaultSkinData);
        this.dogRenderCamera.SetDefaultSkinData(SingletonScriptableObject<InventoryConfig>.Instance.dogDefaultSkinData);
    }

    private void OnDisable()
    {
        this.panel.OnPointerEnterAsRelay().RemoveListener(panel_OnPointerEnter);
        this.panel.OnPointerExitAsRelay().RemoveListener(panel_OnPointerExit);
        this.panel.OnPointerClickAsRelay().RemoveListener(panel_OnPointerClick);
        this.panel.OnPointerDownAsRelay().RemoveListener(panel_OnPointerDown);
        this.panel.OnPointerUpAsRelay().RemoveListener(panel_OnPointerUp);
    }

    /// <summary>
    /// Hover is forwarded through the inherited OnPointerEnterRelay, so the owning menu can react
    /// to it.
    /// </summary>
    private void panel_OnPointerEnter(PointerEventData eventData)
    {
        this.OnPointerEnterRelay.Dispatch(eventData);
    }

    private void panel_OnPointerExit(PointerEventData eventData)
    {        
    }

    private void panel_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Submit();
        }
    }

    /// <summary>
    /// A left press tints the panel and text with the selected colour until release.
    /// </summary>
    private void panel_OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            UpdateViewWithColor(this.selectedTextColor);            
        }
    }

    /// <summary>
    /// On release the normal colour is applied even if the item is selected, until UpdateView runs
    /// again.
    /// </summary>
    private void panel_OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            UpdateViewWithColor(this.normalTextColor);
        }
    }

    private void submitButton_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Submit();
        }
    }

    /// <summary>
    /// Text colour, button hint and glow all follow isSelected.
    /// </summary>
    public override void UpdateView()
    {
        Color textColor = this.isSelected ? this.selectedTextColor : this.normalTextColor;
        UpdateViewWithColor(textColor);

        if (isSelected)
        {
            this.buttonHint.Show();
        }
        else
        {
            this.buttonHint.Hide();
        }

        if (isSelected)
        {

            // Killing running tweens first keeps an earlier fade from fighting the new one. A loop
            // count of -1 with Yoyo pulses the alpha between 0 and 1 every 0.5 seconds
            // indefinitely.
            glow.DOKill();
            glow.SetAlpha(0.0f);
            glow.DOFade(1.0f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            // This stops the pulse and fades the glow out from whatever alpha it had reached.
            glow.DOKill();
            glow.DOFade(0f, 0.5f);
            
        }
    }

    /// <summary>
    /// Only Submit is consumed (true). Every other action returns false so that the caller can
    /// handle it.
    /// </summary>
    public override bool HandleInput(int playerId, UIInputActions action)
    {
        switch(action)
        {
            case UIInputActions.Submit:
                {
                    Submit();
                    return true;
                }
            default: break;
        }

        return false;
    }

    private void Submit()
    {
        this.OnMenuItemSubmit.Dispatch(this, savedGame);
    }

    public void PlayNegativeSubmit()
    {
        // Shakes the panel 5 units horizontally for 0.5 seconds with vibrato 10. SetUpdate(true)
        // makes the tween ignore Time.timeScale, so it still plays while the game is paused.
        this.rectTransform.DOPunchAnchorPos(new Vector2(5f, 0f), 0.5f, 10, 1f).SetUpdate(true);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
    }

    private void UpdateViewWithColor(Color color)
    {
        this.panel.color = color;
        this.deviceName.color = color;
        this.lastSaveDate.color = color;
        this.level.color = color;
    }

    /// <summary>
    /// Loops over the first three list slots, casts each index to EquipmentPartType and applies its
    /// skin. Indexes that do not match Body, Head or Weapon fall through the switch untouched. A
    /// null slot passes a null skin and false, which clears that part.
    /// </summary>
    private void Equip(CharacterRenderCamera characterRenderCamera, List<Equipment> equippedItems)
    {
        for (int i = 0; i < 3; i++)
        {                                    
            EquipmentSkinData equipmentSkinData = null;
            bool isLongWeapon = false;

            if (equippedItems[i] != null)
            {
                equipmentSkinData = equippedItems[i].itemData.skinData;
                isLongWeapon = equippedItems[i].itemData.isLongWeapon;
            }           

            switch ((EquipmentPartType)i)
            {
                case EquipmentPartType.Body: characterRenderCamera.SetArmorSkin(equipmentSkinData); break;
                case EquipmentPartType.Head: characterRenderCamera.SetHelmetSkin(equipmentSkinData); break;
                case EquipmentPartType.Weapon: characterRenderCamera.SetWeaponSkin(equipmentSkinData, isLongWeapon); break;
            }
        }
    }

    /// <summary>
    /// Clears armour, helmet and weapon skins, matching what Equip does for null slots.
    /// </summary>
    private void ResetEquip(CharacterRenderCamera characterRenderCamera)
    {
        characterRenderCamera.SetArmorSkin(null);
        characterRenderCamera.SetHelmetSkin(null);
        characterRenderCamera.SetWeaponSkin(null, false);
    }
}
