/*
 * Displays one item's level, name, four stats and passive description, plus an equip/unequip
 * button whose left-click is raised as OnEquipButtonClick. Callers push data through SetValues and
 * SetEquipped, which only store fields, and then call UpdateView to render. Show fades the canvas
 * group in, enables interaction, subscribes to the button click and to input-system-type changes,
 * and applies the current input type at once; Hide undoes each of these. The equip button is
 * visible only while the active input system type is Touch.
 */
using DG.Tweening;
using Gardaro.Localization;
using Sigtrap.Relays;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectedItemViewController : MonoBehaviour, IAnyInputSystemTypeListener
{
    /// <summary>
    /// Raised with no arguments on a left-click of the equip button, and only between Show and
    /// Hide, when the click listener is attached.
    /// </summary>
    public Relay OnEquipButtonClick = new Relay();

    [OnValueChanged("UpdateView")]
    public int itemLevel;
    [OnValueChanged("UpdateView")]
    public string itemName;
    [OnValueChanged("UpdateView")]
    public int attack;
    [OnValueChanged("UpdateView")]
    public int magic;
    [OnValueChanged("UpdateView")]
    public int health;
    [OnValueChanged("UpdateView")]
    public int defense;
    [OnValueChanged("UpdateView")]
    public string itemPassiveDescription;
    [OnValueChanged("UpdateView")]
    public bool equipped;

    public CanvasGroup canvasGroup;

    [SerializeField] private TextMeshProUGUI levelText;
    [SerializeField] private TextMeshProUGUI itemNameText;
    [SerializeField] private StatIconText attackStatIconText;
    [SerializeField] private StatIconText magicStatIconText;
    [SerializeField] private StatIconText healthStatIconText;
    [SerializeField] private StatIconText defenseStatIconText;
    [SerializeField] private StatIconText passiveAbilityIconText;

    [SerializeField] private AnimatedButton equipButton;

    /// <summary>
    /// Cached in Awake from the shared contexts; Show and Hide read it, so neither may run before
    /// Awake.
    /// </summary>
    private InputContext inputContext;

    private void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
    }

    private void EquipButton_OnClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
            OnEquipButtonClick.Dispatch();
    }

    public void SetPlayerId(int playerId)
    {
        equipButton.SetPlayerId(playerId);
    }

    public void Show(float t)
    {
        // SetUpdate(true) runs the fade on unscaled time, so it still plays while Time.timeScale
        // is 0.
        canvasGroup.DOFade(1, t).SetUpdate(true);
        canvasGroup.interactable = canvasGroup.blocksRaycasts = true;
        // Paired with the RemoveListener in Hide; Show and Hide are meant to alternate so there is
        // one subscription at a time.
        equipButton.button.OnPointerClickAsRelay().AddListener(EquipButton_OnClick);
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        // Applies the current input type right away so the button's visibility is correct before
        // any change notification arrives.
        OnAnyInputSystemType(inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);
    }

    public void Hide(float t)
    {
        canvasGroup.DOFade(0, t).SetUpdate(true);
        canvasGroup.interactable = canvasGroup.blocksRaycasts = false;
        equipButton.button.OnPointerClickAsRelay().RemoveListener(EquipButton_OnClick);
        inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this, true);
    }

    public void SetValues(int itemLevel, string itemName, int attack, int magic, int health, int defense, string itemPassiveDescription)
    {
        this.itemLevel = itemLevel;
        this.itemName = itemName;
        this.attack = attack;
        this.magic = magic;
        this.health = health;
        this.defense = defense;
        this.itemPassiveDescription = itemPassiveDescription;
    }

    public void SetEquipped(bool equipped)
    {
        this.equipped = equipped;
    }

    public void UpdateView()
    {
        levelText.text = itemLevel.ToString();
        itemNameText.SetTranslatedText(itemName);

        // A stat of 0 hides its row; any nonzero value, negative included, is shown using
        // SignedValueStringFormat. The text is set even when the row is hidden.
        attackStatIconText.gameObject.SetActive(attack != 0);
        attackStatIconText.SetText(attack.ToString(Constants.Strings.SignedValueStringFormat));

        magicStatIconText.gameObject.SetActive(magic != 0);
        magicStatIconText.SetText(magic.ToString(Constants.Strings.SignedValueStringFormat));

        healthStatIconText.gameObject.SetActive(health != 0);
        healthStatIconText.SetText(health.ToString(Constants.Strings.SignedValueStringFormat));

        defenseStatIconText.gameObject.SetActive(defense != 0);
        defenseStatIconText.SetText(defense.ToString(Constants.Strings.SignedValueStringFormat));

        // A null or empty passive description hides the passive row; the text and right-to-left
        // flag are still assigned.
        passiveAbilityIconText.gameObject.SetActive(!string.IsNullOrEmpty(itemPassiveDescription));
        passiveAbilityIconText.SetText(itemPassiveDescription);
        passiveAbilityIconText.IsRightToLeft = LocalizationHelper.IsRightToLeft;

        // Equipped items show the unequip sprite and unequipped items the equip sprite, both taken
        // from the InventoryConfig singleton.
        equipButton.image.sprite = equipped ? SingletonScriptableObject<InventoryConfig>.Instance.unequipButtonSprite : SingletonScriptableObject<InventoryConfig>.Instance.equipButtonSprite;
    }

    /// <summary>
    /// Touch shows the equip button; every other input type hides it.
    /// </summary>
    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        equipButton.gameObject.SetActive(value == InputSystemType.Touch);
    }
}
