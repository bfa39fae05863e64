/*
 * Displays one chosen spell: its level, name, damage with icon and colour, and effect text, plus
 * an equip button whose sprite switches between equip and unequip. Callers store values with
 * SetValues and SetEquipped and then call UpdateView to push them into the widgets. Show and Hide
 * fade the group and attach or detach the button click and the input-system-type listener, so the
 * equip button is visible only under touch input.
 */
using I2.Loc;
using Gardaro.Localization;
using Entitas;
using Sigtrap.Relays;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectedSpellViewController : MonoBehaviour, IAnyInputSystemTypeListener
{

    #region Fields

    /// <summary>
    /// Each of these fields runs UpdateView when edited in the Odin inspector. Runtime assignments
    /// through SetValues and SetEquipped do not, so callers must call UpdateView themselves.
    /// </summary>
    [OnValueChanged("UpdateView")]
    public int			spellLevel;

    [OnValueChanged("UpdateView")]
    public string		spellName;

    [OnValueChanged("UpdateView")]
    public int			damage;

    [OnValueChanged("UpdateView")]
    public Sprite		damageIcon;

    [OnValueChanged("UpdateView")]
    public Color		damageTextColor;

    [OnValueChanged("UpdateView")]
    public string		spellEffectDescription;

    [OnValueChanged("UpdateView")]
    public bool         equipped;

    public CanvasGroup	canvasGroup;

    [SerializeField]
    private TextMeshProUGUI     spellLevelText;

    [SerializeField]
    private TextMeshProUGUI 	spellNameText;

    [SerializeField]
    private StatIconText 		damageIconText;

    [SerializeField]
    private StatIconText 		spellEffectDescriptionIconText;

    [SerializeField]
    private AnimatedButton	    equipButton;

    private InputContext        inputContext;

    public Relay				OnEquipButtonClick = new Relay ();

    #endregion

    #region Methods
    private void Awake ()
    {
        this.inputContext = Contexts.sharedInstance.input;
    }

    private void EquipButton_OnClick (PointerEventData pointerEventData)
    {
        this.OnEquipButtonClick.Dispatch();
    }

    public void SetPlayerId (int playerId)
    {
	    this.equipButton.SetPlayerId (playerId);
    }
	
    public void Show(float t)
    {
	    this.canvasGroup.DOFade (1f, t).SetUpdate (true);
	    this.canvasGroup.interactable = this.canvasGroup.blocksRaycasts = true;

        // This click listener pairs with the RemoveListener in Hide, so Show and Hide are expected
        // to alternate.
        this.equipButton.button.OnPointerClickAsRelay().AddListener(EquipButton_OnClick);

        this.inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        // Calling the handler directly applies the current input type now, so the button's
        // visibility is correct without waiting for the type to change.
        this.OnAnyInputSystemType(this.inputContext.inputSystemTypeEntity, this.inputContext.inputSystemType.value);
    }

    public void Hide(float t)
    {
	    this.canvasGroup.DOFade (0f, t).SetUpdate (true);
	    this.canvasGroup.interactable = this.canvasGroup.blocksRaycasts = false;

        this.equipButton.button.OnPointerClickAsRelay().RemoveListener(EquipButton_OnClick);
        
        this.inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);

    }
	

    public void SetValues(int spellLevel, string spellName, int damage, Sprite damageIcon, Color damageTextColor, string spellEffectDescription)
    {
	    this.spellLevel 			= spellLevel;
	    this.spellName 				= spellName;
	    this.damage 				= damage;
	    this.damageIcon 			= damageIcon;
	    this.damageTextColor 	    = damageTextColor;
        this.spellEffectDescription = spellEffectDescription;
    }

    public void SetEquipped(bool equipped)
    {
	    this.equipped = equipped;
    }

    public void UpdateView()
    {
	    this.spellLevelText.text = this.spellLevel.ToString();
	    this.spellNameText.SetTranslatedText(this.spellName);
	
	    // A damage of 0 hides the damage row. Its text, icon and colour are still written, so the
	    // widget is current if it is shown later.
	    this.damageIconText.gameObject.SetActive(this.damage != 0);
	    this.damageIconText.SetText(this.damage.ToString());
	    this.damageIconText.SetIcon(this.damageIcon);
	    this.damageIconText.SetTextColor(this.damageTextColor);
	
	    // A null or empty description hides the effect row. The row reuses the damage text colour
	    // and follows the global right-to-left setting.
	    this.spellEffectDescriptionIconText.gameObject.SetActive(!string.IsNullOrEmpty(this.spellEffectDescription));
	    this.spellEffectDescriptionIconText.SetText(this.spellEffectDescription);
	    this.spellEffectDescriptionIconText.SetTextColor(this.damageTextColor);
	    this.spellEffectDescriptionIconText.IsRightToLeft = LocalizationHelper.IsRightToLeft;
	    this.equipButton.image.sprite 					  =  this.equipped ? SingletonScriptableObject<InventoryConfig>.Instance.unequipButtonSprite : SingletonScriptableObject<InventoryConfig>.Instance.equipButtonSprite;
    }

    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        // The equip button is shown only for touch input; every other input type hides it.
        this.equipButton.gameObject.SetActive(value == InputSystemType.Touch);
    }

    #endregion
}
