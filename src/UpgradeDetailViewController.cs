/*
 * Drives the detail pane of the upgrade panel for either a selected equipment piece or a selected
 * spell. It shows the name, level and passive text, the stat changes the next level brings, and
 * the gold cost. The parent calls Initialize, sets a selection, then calls UpdateView, which
 * caches upgradeCost and levelsToUpgrade for later use. Submit starts an upgrade through the
 * parent's confirmation or message panel. While that panel is up, isMessageShowing swallows input,
 * until EndOfMessage clears it and refreshes the view. A confirmed upgrade queues an add command
 * and deducts the cached cost from the shared gold value.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using Gardaro;
using Gardaro.Localization;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class UpgradeDetailViewController : MonoBehaviour
{
    [SerializeField]
    private UpgradeStatViewController damageStatGroup;
    [SerializeField]
    private UpgradeStatViewController defenseStatGroup;
    [SerializeField]
    private UpgradeStatViewController healthStatGroup;
    [SerializeField]
    private UpgradeStatViewController magicStatGroup;
    [SerializeField]
    private UpgradeStatViewController spellStatGroup;
    [SerializeField]
    private GameObject passiveGroup;
    [SerializeField]
    private TextMeshProUGUI passiveText;
    [SerializeField]
    private TextMeshProUGUI goldText;
    [SerializeField]
    private Image goldIcon;
    [SerializeField]
    private TextMeshProUGUI itemLevelText;
    [SerializeField]
    private TextMeshProUGUI title;
    [SerializeField]
    private Button upgradeButton;
    [SerializeField]
    private AnimatedButton animatedUpgradeButton;

    /// <summary>
    /// The pointer click only raises this relay; it does not upgrade anything here.
    /// </summary>
    public Relay OnUpgradeButtonClick = new Relay();
    public Relay OnUpgradeFail = new Relay();

    private Equipment selectedEquipment;
    private SpellAttained selectedSpell;
    private int upgradeCost;
    private int levelsToUpgrade;
    private UpgradePanelViewControllerV2 viewController;
    /// <summary>
    /// A reused one-slot array that holds the single "not enough gold" line passed to the message
    /// panel.
    /// </summary>
    private string[] messageBuffer = new string[1];

    /// <summary>
    /// While false, UpdateView does nothing, so the pane keeps its last contents and visibility.
    /// </summary>
    public bool isActive;
    public int playerID;

    public bool isMessageShowing
    {
        get;
        private set;
    }

    public void Initialize(UpgradePanelViewControllerV2 viewController)
    {
        this.viewController = viewController;
    }

    public void SetSelectedItem(Equipment equipment)
    {
        selectedEquipment = equipment;
    }

    public void SetSelectedSpell(SpellAttained spell)
    {
        this.selectedSpell = spell;
    }

    /// <summary>
    /// When both a spell and an equipment piece are set, the spell is shown. With neither set, the
    /// pane hides itself.
    /// </summary>
    public void UpdateView()
    {
        if (!isActive)
        {
            return;
        }

        if (selectedSpell != null)
        {
            gameObject.SetActive(true);
            UpdateSelectedSpell();
        }
        else if (selectedEquipment != null)
        {
            gameObject.SetActive(true);
            UpdateSelectedItem();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true when the input is used, which includes every input while a message is up. It
    /// returns false for other actions, or for Submit with nothing selected.
    /// </summary>
    public bool HandleInput(UIInputActions action)
    {
        if (isMessageShowing)
        {
            return true;
        }

        if (action == UIInputActions.Submit)
        {
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
            // The spell is checked first here, matching UpdateView, so with both set the
            // upgrade targets the piece that is shown.
            if (selectedSpell != null)
            {
                UpgradeSpell();
                return true;
            }
            else if (selectedEquipment != null)
            {
                UpgradeEquipment();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Registering on enable and removing on disable keeps exactly one listener across repeated
    /// enable cycles.
    /// </summary>
    private void OnEnable()
    {
        upgradeButton.OnPointerClickAsRelay().AddListener(UpgradeButton_OnClick);
    }

    private void OnDisable()
    {
        upgradeButton.OnPointerClickAsRelay().RemoveListener(UpgradeButton_OnClick);
    }

    private void UpgradeButton_OnClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            OnUpgradeButtonClick.Dispatch();
        }
    }

    private void UpdateSelectedItem()
    {
        title.SetTranslatedText(LocalizationHelper.GetEquipmentName(selectedEquipment.itemData));
        var level = selectedEquipment.level;
        itemLevelText.text = level.ToString();

        SetEquipmentPassiveString(selectedEquipment);

        // Level 99 is the equipment cap. The pane shows current stats with no gain, a MAX label in
        // place of a price, and no gold icon.
        if (level == 99)
        {
            SetEquipmentMaxStats(selectedEquipment);
            goldText.text = I2.Loc.ScriptLocalization.Script.MAX;
            goldIcon.gameObject.SetActive(false);
        }
        else
        {
            // Upgrades go one level at a time: at level 40 this is min(59, 1) = 1. The value is
            // cached because the confirmation callback passes it on.
            levelsToUpgrade = Mathf.Min(99 - level, 1);
            SetEquipmentStats(selectedEquipment, levelsToUpgrade);
            upgradeCost = Formula.GetEquipmentUpgradeCost(level, selectedEquipment.itemData.baseUpgradeCost, levelsToUpgrade);
            goldText.text = upgradeCost.ToString();
            goldIcon.gameObject.SetActive(true);
        }

        // Equipment uses the four stat groups, so the spell row is hidden.
        spellStatGroup.gameObject.SetActive(false);
    }

    private void UpdateSelectedSpell()
    {
        title.SetTranslatedText(LocalizationHelper.GetSpellName(selectedSpell.data));
        var level = selectedSpell.level;
        itemLevelText.text = level.ToString();

        passiveGroup.SetActive(true);
        passiveText.SetTranslatedText(LocalizationHelper.GetSpellDescription(selectedSpell.data));
        passiveText.color = UIUtils.GetColorForSpellDescription(selectedSpell.data);

        // Spells show a single magnitude row, so the four equipment stat rows are hidden.
        damageStatGroup.gameObject.SetActive(false);
        defenseStatGroup.gameObject.SetActive(false);
        healthStatGroup.gameObject.SetActive(false);
        magicStatGroup.gameObject.SetActive(false);

        spellStatGroup.gameObject.SetActive(true);

        var effect = selectedSpell.data.GetPrimaryEffect();
        // Without a primary effect there is no magnitude to show, so the stat and cost steps are
        // skipped.
        if (effect == null)
        {
            return;
        }

        var magnitude = Utils.GetCurrentSpellStatValue(effect, level);
        int changeInMagnitude;
        // Level 10 is the spell cap, so there is no next level and the shown gain is zero.
        if (level == 10)
        {
            goldText.Translate("Script/MAX");
            goldIcon.gameObject.SetActive(false);
            changeInMagnitude = 0;
        }
        else
        {
            upgradeCost = Formula.GetSpellUpgradeCost(level, selectedSpell.data.baseUpgradeCost);
            goldText.text = upgradeCost.ToString();
            // The gain is the next level's value minus the current one. At level 3, that is
            // value(4) - value(3).
            changeInMagnitude = Utils.GetCurrentSpellStatValue(effect, level + 1) - magnitude;
            goldIcon.gameObject.SetActive(true);
        }

        spellStatGroup.SetStats(magnitude, changeInMagnitude, true);
        // The magnitude takes the description's color, friendly or elemental, so the two match.
        spellStatGroup.SetOriginalValueColor(passiveText.color);
        spellStatGroup.originalIcon.sprite = UIUtils.GetIconForSpellDescription(selectedSpell.data);
        // Resizing the image to the sprite's own size keeps icons of different sizes undistorted.
        spellStatGroup.originalIcon.SetNativeSize();
    }

    private void SetEquipmentPassiveString(Equipment equipment)
    {
        var passiveKey = LocalizationHelper.GetEquipmentPassiveDescription(equipment.itemData);
        // A null key means the item has no passive, so the whole passive group is hidden.
        if (passiveKey == null)
        {
            passiveGroup.gameObject.SetActive(false);
        }
        else
        {
            passiveGroup.gameObject.SetActive(true);
            passiveText.SetTranslatedText(passiveKey);
            passiveText.color = Contexts.sharedInstance.config.gameConfig.value.panelSystemData.itemPassiveTextColor;
        }

    }

    /// <summary>
    /// A stat whose current value is zero is treated as absent and its row is hidden. For every
    /// other stat, the gain is the formula value at level + levelsToUpgrade minus the current stat.
    /// </summary>
    private void SetEquipmentStats(Equipment equipment, int levelsToUpgrade)
    {
        var componentLevel = equipment.level;
        var gameConfig = Contexts.sharedInstance.config.gameConfig;
        var attackGrowth = gameConfig.value.equipmentAttackGrowthMultiplier;
        var defenseGrowth = gameConfig.value.equipmentDefenseGrowthMultiplier;
        var healthGrowth = gameConfig.value.equipmentHealthGrowthMultiplier;
        var magicGrowth = gameConfig.value.equipmentMagicGrowthMultiplier;

        var statValue = equipment.attack;
        if (statValue == 0)
        {
            damageStatGroup.gameObject.SetActive(false);
        }
        else
        {
            damageStatGroup.gameObject.SetActive(true);
            damageStatGroup.SetStats(statValue, Formula.GetEquipmentStatValue(equipment.itemData.attack, attackGrowth, componentLevel + levelsToUpgrade) - statValue);
        }

        statValue = equipment.defense;
        if (statValue == 0)
        {
            defenseStatGroup.gameObject.SetActive(false);
        }
        else
        {
            defenseStatGroup.gameObject.SetActive(true);
            defenseStatGroup.SetStats(statValue, Formula.GetEquipmentStatValue(equipment.itemData.defence, defenseGrowth, componentLevel + levelsToUpgrade) - statValue);
        }

        statValue = equipment.health;
        if (statValue == 0)
        {
            healthStatGroup.gameObject.SetActive(false);
        }
        else
        {
            healthStatGroup.gameObject.SetActive(true);
            healthStatGroup.SetStats(statValue, Formula.GetEquipmentStatValue(equipment.itemData.health, healthGrowth, componentLevel + levelsToUpgrade) - statValue);
        }

        statValue = equipment.magic;
        if (statValue == 0)
        {
            magicStatGroup.gameObject.SetActive(false);
        }
        else
        {
            magicStatGroup.gameObject.SetActive(true);
            magicStatGroup.SetStats(statValue, Formula.GetEquipmentStatValue(equipment.itemData.magic, magicGrowth, componentLevel + levelsToUpgrade) - statValue);
        }
    }

    /// <summary>
    /// The rows follow the same zero-means-absent rule as SetEquipmentStats, but every gain is zero
    /// because level 99 has no next level.
    /// </summary>
    private void SetEquipmentMaxStats(Equipment equipment)
    {
        var statValue = equipment.attack;
        if (statValue == 0)
        {
            damageStatGroup.gameObject.SetActive(false);
        }
        else
        {
            damageStatGroup.gameObject.SetActive(true);
            damageStatGroup.SetStats(statValue, 0);
        }

        statValue = equipment.defense;
        if (statValue == 0)
        {
            defenseStatGroup.gameObject.SetActive(false);
        }
        else
        {
            defenseStatGroup.gameObject.SetActive(true);
            defenseStatGroup.SetStats(statValue, 0);
        }

        statValue = equipment.health;
        if (statValue == 0)
        {
            healthStatGroup.gameObject.SetActive(false);
        }
        else
        {
            healthStatGroup.gameObject.SetActive(true);
            healthStatGroup.SetStats(statValue, 0);
        }

        statValue = equipment.magic;
        if (statValue == 0)
        {
            magicStatGroup.gameObject.SetActive(false);
        }
        else
        {
            magicStatGroup.gameObject.SetActive(true);
            magicStatGroup.SetStats(statValue, 0);
        }
    }

    private void UpgradeEquipment()
    {
        // At the cap the failure relay fires and nothing else changes. No panel opens, and input
        // stays enabled.
        if (selectedEquipment.level == 99)
        {
            OnUpgradeFail.Dispatch();
            return;
        }

        // This compares the cost cached by the last UpdateView with current gold. Equal amounts
        // pass, so with 500 gold and a 500 cost the confirmation opens.
        if (upgradeCost <= Contexts.sharedInstance.gameState.gold.value)
        {
            string message = LocalizationHelper.Translate("Script/CONFIRMATION_AREYOUSURE");

            viewController.ShowConfirmationPanel(message, UpgradeEquipmentConfirmationCallback, playerID);
        }
        else
        {
            string message = LocalizationHelper.Translate("Script/NOT_ENOUGH_GOLD");
            messageBuffer[0] = message;
            viewController.ShowMessagePanel(messageBuffer, EndOfMessage);
        }
        // Both panels set this until EndOfMessage runs, which blocks Submit and the button in the
        // meantime.
        isMessageShowing = true;
        upgradeButton.enabled = false;
    }

    private void UpgradeSpell()
    {
        // Spells cap at level 10 and fail the same way equipment does at 99.
        if (selectedSpell.level == 10)
        {
            OnUpgradeFail.Dispatch();
            return;
        }

        // This follows the same flow as UpgradeEquipment, with the spell confirmation callback.
        if (upgradeCost <= Contexts.sharedInstance.gameState.gold.value)
        {
            string message = LocalizationHelper.Translate("Script/CONFIRMATION_AREYOUSURE");

            viewController.ShowConfirmationPanel(message, UpgradeSpellConfirmationCallback, playerID);
        }
        else
        {
            string message = LocalizationHelper.Translate("Script/NOT_ENOUGH_GOLD");
            messageBuffer[0] = message;
            viewController.ShowMessagePanel(messageBuffer, EndOfMessage);
        }
        isMessageShowing = true;
        upgradeButton.enabled = false;
    }

    void UpgradeEquipmentConfirmationCallback(bool confirmed)
    {
        if (confirmed)
        {
            var owner = Contexts.sharedInstance.gameState.GetEquipmentOwner(selectedEquipment);
            // The rumble goes to the item's owner if it has one, otherwise to the player using
            // this panel.
            if (owner == Owner.None) SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(playerID);
            else SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(owner);
            // levelsToUpgrade is the value cached by UpdateSelectedItem, so it matches the cost
            // that was shown.
            Contexts.sharedInstance.gameState.CreateAddEquipmentCommand(selectedEquipment.itemData, levelsToUpgrade);

            int currentGold = Contexts.sharedInstance.gameState.gold.value;
            // This deducts the cached cost: with 1200 gold and a 500 cost, gold becomes 700.
            Contexts.sharedInstance.gameState.ReplaceGold(currentGold - upgradeCost);

            // EndOfMessage is handed to the reveal, so input stays blocked until the shown item is
            // dismissed.
            viewController.ShowItem(selectedEquipment.itemData, EndOfMessage);

            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.getItemEpicSFXData);
        }
        else
        {
            // Declining goes straight to EndOfMessage, which unblocks input with gold and level
            // unchanged.
            EndOfMessage();
        }
    }

    void UpgradeSpellConfirmationCallback(bool confirmed)
    {
        if (confirmed)
        {
            var owner = Contexts.sharedInstance.gameState.GetSpellOwner(selectedSpell);
            if (owner == Owner.None) SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(playerID);
            else SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(owner);
            // The literal 1 matches GetSpellUpgradeCost, which is called without a level count.
            Contexts.sharedInstance.gameState.CreateAddSpellCommand(selectedSpell.data, 1);

            int currentGold = Contexts.sharedInstance.gameState.gold.value;
            Contexts.sharedInstance.gameState.ReplaceGold(currentGold - upgradeCost);

            viewController.ShowSpell(selectedSpell.data, EndOfMessage);

            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.getItemEpicSFXData);
        }
        else
        {
            EndOfMessage();
        }
    }

    private void EndOfMessage()
    {
        isMessageShowing = false;
        upgradeButton.enabled = true;
        // Refreshing here recomputes the stats, cost and MAX state from the new level before the
        // next Submit reads upgradeCost.
        UpdateView();
        Contexts.sharedInstance.input.ShowCursor();
    }
}
