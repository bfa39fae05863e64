/*
 * Drives the character portrait area: HP and mana bars, base stats, and coloured signed deltas for
 * each stat. MaskOn tints the banner and portrait to darkenColor and records the masked state.
 * While masked, the pointer callbacks registered in Init switch the portrait between the highlight
 * and dark colours, acting as hover feedback for the unequip button. Teardown removes those same
 * callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class EquipmentCharacterViewController : MonoBehaviour
{
    public Image banner;
    public RawImage characterTexture;
    public UIButtonViewController characterButton; // The character texture is a button for unequpping gear

    public Color darkenColor; // Character mask
    public Color characterHighLight;

    [SerializeField] FillBar hpBar;
    [SerializeField] FillBar manaBar;

    [SerializeField] TextMeshProUGUI hpStat;
    [SerializeField] TextMeshProUGUI hpChange;
    [SerializeField] TextMeshProUGUI manaStat;
    [SerializeField] TextMeshProUGUI manaChange;

    [SerializeField] TextMeshProUGUI attackStat;
    [SerializeField] TextMeshProUGUI attackChange;
    [SerializeField] TextMeshProUGUI magicStat;
    [SerializeField] TextMeshProUGUI magicChange;
    [SerializeField] TextMeshProUGUI defenseStat;
    [SerializeField] TextMeshProUGUI defenseChange;

    public Color positiveColor;
    public Color negativeColor;

    public CanvasGroup canvasGroup;
    public CanvasGroup informationCanvasGroup;

    /// <summary>
    /// Read by the pointer handlers; hover recolouring happens only while this is true.
    /// </summary>
    bool isMaskOn;

    public void Init()
    {
        characterButton.AddPointerEnterCallback(PointerEnterPortrait);
        characterButton.AddPointerExitCallback(PointerExitPortrait);
    }
    public void Teardown()
    {
        characterButton.RemovePointerEnterCallback(PointerEnterPortrait);
        characterButton.RemovePointerExitCallback(PointerExitPortrait);
    }

    public void SetHP(int current, int max)
    {
        hpBar.baseValue = max;
        // The fill is the fraction current/max, e.g. 30 of 120 gives 0.25. The label shows max,
        // not current. Division is in float, so a zero max does not throw.
        hpBar.PercentageFill = (float)current / (float)max;
        hpStat.text = max.ToString();
    }

    public void SetMana(int current, int max)
    {
        manaBar.baseValue = max;
        manaBar.PercentageFill = (float)current / (float)max;
        manaStat.text = max.ToString();
    }
    
    public void SetBaseStats(int attack, int magic, int defense)
    {
        attackStat.text = attack.ToString();
        magicStat.text = magic.ToString();
        defenseStat.text = defense.ToString();
    }

    public void SetStatChanges(int attack, int magic, int defense, int hp, int mana)
    {
        // Each delta follows one rule: zero hides its label; otherwise it shows a signed number,
        // in positiveColor when above zero and negativeColor when below.
        if(attack == 0) 
        {
            attackChange.enabled = false;
        }
        else
        {
            attackChange.enabled = true;
            attackChange.text = attack.ToString(Utils.plusMinusStringFormat);
            attackChange.color = (attack > 0) ? positiveColor : negativeColor;
        }

        if(magic == 0) 
        {
            magicChange.enabled = false;
        }
        else
        {
            magicChange.enabled = true;
            magicChange.text = magic.ToString(Utils.plusMinusStringFormat);
            magicChange.color = (magic > 0) ? positiveColor : negativeColor;
        }

        if(defense == 0) 
        {
            defenseChange.enabled = false;
        }
        else
        {
            defenseChange.enabled = true;
            defenseChange.text = defense.ToString(Utils.plusMinusStringFormat);
            defenseChange.color = (defense > 0) ? positiveColor : negativeColor;
        }

        if(hp == 0) 
        {
            hpChange.enabled = false;
        }
        else
        {
            hpChange.enabled = true;
            hpChange.text = hp.ToString(Utils.plusMinusStringFormat);
            hpChange.color = (hp > 0) ? positiveColor : negativeColor;
        }

        if(mana == 0) 
        {
            manaChange.enabled = false;
        }
        else
        {
            manaChange.enabled = true;
            manaChange.text = mana.ToString(Utils.plusMinusStringFormat);
            manaChange.color = (mana > 0) ? positiveColor : negativeColor;
        }
    }

    public void MaskOn(bool on, float duration)
    {
        isMaskOn = on;
        // Unmasking tints back to white, i.e. the image's untinted colour.
        Color color = on ? darkenColor : Color.white;

        // Stops any earlier colour tween so the new one starts from the current colour.
        banner.DOKill();
        characterTexture.DOKill();

        banner.DOColor(color, duration).SetUpdate(true);
        characterTexture.DOColor(color, duration).SetUpdate(true);
    }

    public void SetColors(Color positive, Color negative)
    {
        // Replaces the inspector colours; only later SetStatChanges calls use the new ones.
        positiveColor = positive;
        negativeColor = negative;
    }

    void PointerEnterPortrait()
    {
        if(isMaskOn)
        {
            // The running mask tween is killed so it cannot overwrite the instant highlight.
            characterTexture.DOKill();
            characterTexture.color = characterHighLight;
        }
    }

    void PointerExitPortrait()
    {
        if(isMaskOn)
        {
            characterTexture.DOKill();
            characterTexture.color = darkenColor;
        }
    }
}
