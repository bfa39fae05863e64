/*
 * Fills an item detail card for a piece of equipment or a spell, and animates its mask and
 * button-press states. SetEquipmentStats and SetSpellStats each rewrite the title, level, stat
 * rows and description. Stat rows with nothing to show have their icon and text disabled. MaskOn
 * cross-fades the stats and passive groups against an instruction group, whose text SetInstruction
 * supplies. ButtonPressedAnimation is a short squash-and-release scale sequence on the shared
 * button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DetailViewController : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI title;
    [SerializeField] TextMeshProUGUI levelNumberText;

    [SerializeField] TextMeshProUGUI damageText;
    [SerializeField] TextMeshProUGUI defenseText;
    [SerializeField] TextMeshProUGUI healthText;
    [SerializeField] TextMeshProUGUI magicText;
    [SerializeField] TextMeshProUGUI spellText;

    [SerializeField] Image damageImage;
    [SerializeField] Image defenseImage;
    [SerializeField] Image healthImage;
    [SerializeField] Image magicImage;
    [SerializeField] Image spellImage;
    [SerializeField] Image buttonImage;

    [SerializeField] TextMeshProUGUI passiveText;

    [SerializeField] CanvasGroup mainStatsGroup;
    [SerializeField] CanvasGroup passiveGroup;

    [SerializeField] InstructionViewController instructionGroup;

    public UIButtonViewController button;

    public Sprite greenButtonSprite;
    public Sprite redButtonSprite;
    
    public CanvasGroup canvasGroup;
    public void Init()
    {

    }

    public void SetEquipmentStats(Equipment equipment)
    {
        title.text = LocalizationHelper.GetEquipmentName(equipment.itemData);
        levelNumberText.text = equipment.level.ToString();

        // Each of the four stat rows follows the same rule: a zero value disables its icon and
        // text; anything else shows them with the number in Utils.plusMinusStringFormat.
        int numberToDisplay = equipment.attack;
        if(numberToDisplay == 0) 
        {
            damageImage.enabled = false;
            damageText.enabled = false;
        }
        else
        {
            damageImage.enabled = true;
            damageText.enabled = true;
            damageText.text = numberToDisplay.ToString(Utils.plusMinusStringFormat);
        }

        numberToDisplay = equipment.defense;
        if(numberToDisplay == 0) 
        {
            defenseImage.enabled = false;
            defenseText.enabled = false;
        }
        else
        {
            defenseImage.enabled = true;
            defenseText.enabled = true;
            defenseText.text = numberToDisplay.ToString(Utils.plusMinusStringFormat);
        }

        numberToDisplay = equipment.health;
        if(numberToDisplay == 0) 
        {
            healthImage.enabled = false;
            healthText.enabled = false;
        }
        else
        {
            healthImage.enabled = true;
            healthText.enabled = true;
            healthText.text = numberToDisplay.ToString(Utils.plusMinusStringFormat);
        }

        numberToDisplay = equipment.magic;
        if(numberToDisplay == 0) 
        {
            magicImage.enabled = false;
            magicText.enabled = false;
        }
        else
        {
            magicImage.enabled = true;
            magicText.enabled = true;
            magicText.text = numberToDisplay.ToString(Utils.plusMinusStringFormat);
        }

        string passiveEffectMessage = LocalizationHelper.GetEquipmentPassiveDescription(equipment.itemData);
        // Only a null description hides the passive block; any non-null string, even an empty one,
        // shows it.
        if(passiveEffectMessage == null)
        {
            passiveGroup.gameObject.SetActive(false);
        }
        else
        {
            passiveGroup.gameObject.SetActive(true);
            passiveText.text = passiveEffectMessage;
        }

        // The spell row is never used for equipment, so it is always disabled here.
        spellImage.enabled = false;
        spellText.enabled = false;
    }
    public void SetSpellStats(SpellAttained spell)
    {
        title.text = LocalizationHelper.GetSpellName(spell.data);
        levelNumberText.text = spell.level.ToString();

        // For spells the description area is always shown, filled with the spell's description.
        passiveGroup.gameObject.SetActive(true);
        passiveText.text = LocalizationHelper.GetSpellDescription(spell.data);

        // Every stat row is cleared first, so if the spell has no primary effect the card shows
        // only title, level and description.
        damageImage.enabled = false;
        damageText.enabled = false;
        defenseImage.enabled = false;
        defenseText.enabled = false;
        healthImage.enabled = false;
        healthText.enabled = false;
        magicImage.enabled = false;
        magicText.enabled = false;
        spellImage.enabled = false;
        spellText.enabled = false;

        var instantEffect = spell.data.GetPrimaryEffect();
        if(instantEffect == null) return;

        // The value is computed for the spell's current level; the stat icon's sprite is applied
        // at its native pixel size.
        int currentValue = Utils.GetCurrentSpellStatValue(instantEffect, spell.level);
        spellImage.sprite = spell.data.statIcon;
        spellImage.SetNativeSize();

        spellImage.enabled = true;
        spellText.enabled = true;
        spellText.text = currentValue.ToString(Utils.plusMinusStringFormat);
    }

    public void SetButton(bool equipped)
    {
        // An equipped item shows the red sprite; an unequipped one shows the green.
        buttonImage.sprite = equipped ? redButtonSprite : greenButtonSprite;
    }

    public void MaskOn(bool on, float duration)
    {
        // Killing first lets repeated mask toggles restart cleanly from whatever alpha the groups
        // have reached.
        mainStatsGroup.DOKill();
        instructionGroup.canvasGroup.DOKill();
        passiveGroup.DOKill();

        if(on)
        {
            mainStatsGroup.DOFade(0, duration).SetUpdate(true);
            passiveGroup.DOFade(0, duration).SetUpdate(true);
            instructionGroup.canvasGroup.DOFade(1, duration).SetUpdate(true);

            // While masked, the stats group cannot be clicked or block raycasts. The passive
            // group's interactivity is never changed here.
            mainStatsGroup.interactable = false;
            mainStatsGroup.blocksRaycasts = false;
        }
        else
        {
            mainStatsGroup.DOFade(1, duration).SetUpdate(true);
            passiveGroup.DOFade(1, duration).SetUpdate(true);
            instructionGroup.canvasGroup.DOFade(0, duration).SetUpdate(true);

            mainStatsGroup.interactable = true;
            mainStatsGroup.blocksRaycasts = true;
        }
    }
    
    public void ButtonPressedAnimation()
    {
        button.transform.DOKill();
        
        float globalScale = 0.5f;
        float pressedTweenDuration = 0.05f;
        float defaultScale = 0.7f;

        // The press time scales with how far above 0.5 the button is now. At the default 0.7, the
        // ratio is (0.7 - 0.5) / 0.5 = 0.4, giving 0.4 * 0.05 = 0.02 s to shrink to 0.5, then a
        // 0.02 s hold, a 0.05 s InQuad grow back to 0.7, and a 0.05 s tail. Only the x scale is
        // read, and DOScale sets all axes to one value.
        float scaleRatio = (button.transform.localScale.x - globalScale) / globalScale;
        float pressedDuration = scaleRatio * pressedTweenDuration;

        Sequence icon = DOTween.Sequence();
        icon.SetUpdate(true)
            .Append(button.transform.DOScale(globalScale, pressedDuration))
            .AppendInterval(pressedDuration)
            .Append(button.transform.DOScale(defaultScale, pressedTweenDuration).SetEase(Ease.InQuad))
            .AppendInterval(pressedTweenDuration);
    }

    public void SetInstruction(string message, bool showHint = true)
    {
        // The hint defaults to shown here, unlike InstructionViewController.SetText, where it
        // defaults to hidden.
        instructionGroup.SetText(message, showHint);
    }
}
