using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One spell orb of the skill wheel. The orb is tinted by whether its player can cast the spell:
/// enabled with enough mana, disabled without a spell or mana, deadDisabled while the player is
/// down; the selected orb is tinted with the highlight colour and grows.
/// </summary>
public class SkillOrb2 : MonoBehaviour
{
    [SerializeField] private Image orb;
    [SerializeField] private Image icon;
    [SerializeField] private float selectedScale = 1.2f;

    private Color enabledColor;
    private Color disabledColor;
    private Color deadDisabledColor;
    private Color highlightColor;

    private SpellAttained spell;
    private int playerId;
    private bool isSelected;

    public void SetColors(Color enabledColor, Color disabledColor, Color deadDisabledColor, Color highlightColor)
    {
        this.enabledColor = enabledColor;
        this.disabledColor = disabledColor;
        this.deadDisabledColor = deadDisabledColor;
        this.highlightColor = highlightColor;
    }

    /// <summary>
    /// A null spell leaves the orb empty and disabled.
    /// </summary>
    public void SetSpell(SpellAttained spell, int playerId)
    {
        this.spell = spell;
        this.playerId = playerId;

        icon.enabled = spell != null;
        if (spell != null)
        {
            icon.sprite = spell.data.icon;
        }
        UpdateView();
    }

    public void SetSelected(bool selected)
    {
        isSelected = selected;
        transform.DOKill();
        // Unscaled time, since the open wheel pauses the game.
        transform.DOScale(selected ? selectedScale : 1f, 0.15f).SetUpdate(true);
        UpdateView();
    }

    public void TearDown()
    {
        transform.DOKill();
        transform.localScale = Vector3.one;
        spell = null;
        isSelected = false;
    }

    private void UpdateView()
    {
        if (isSelected)
        {
            orb.color = highlightColor;
            return;
        }

        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
        if (player != null && player.health.value <= 0)
        {
            orb.color = deadDisabledColor;
        }
        else if (spell == null || player == null || player.mana.value < Formula.CalculateManaCost(spell.data.manaCost, player.passiveStats.spellCostReduction.Value))
        {
            orb.color = disabledColor;
        }
        else
        {
            orb.color = enabledColor;
        }
    }
}
