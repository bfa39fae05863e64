/*
 * Coordinates the character, spell and detail sub-views of one panel, switching between display
 * modes by cross-fading their canvas groups and sliding the stats block and character view
 * vertically. Init must run first: it sets starting visibility and caches the stats RectTransform
 * and its resting local Y, which MoveFeatures uses as the reference for every slide.
 * SetDisplayMode changes which groups are visible and clickable, then calls MoveFeatures to
 * reposition for the new mode. MaskOn simply forwards to each sub-view's own MaskOn.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterPanelViewController : MonoBehaviour
{
    public DetailViewController detailView;
    public EquipmentCharacterViewController characterView;
    public SpellDetailView spellView;
    public UIButtonViewController swapPanelButton;

    public CanvasGroup statsCanvasGroup;

    RectTransform statsRect;
    float statsOriginalY;

    /// <summary>
    /// Starts as None, the enum's first value, so SetDisplayMode(None) before any other mode
    /// returns early and changes nothing.
    /// </summary>
    DisplayMode currentMode;

    public void Init()
    {
        characterView.canvasGroup.alpha = 1;
        spellView.canvasGroup.alpha = 0;
        detailView.canvasGroup.alpha = 0;

        characterView.canvasGroup.interactable = true;
        characterView.canvasGroup.blocksRaycasts = true;

        spellView.canvasGroup.interactable = false;
        spellView.canvasGroup.blocksRaycasts = false;

        statsRect = statsCanvasGroup.GetComponent<RectTransform>();
        // This resting Y is the anchor for all later moves in MoveFeatures, so it must be read
        // before any slide tween has run.
        statsOriginalY = statsRect.transform.localPosition.y;
    }
    public void MaskOn(bool on, float duration)
    {
        characterView.MaskOn(on, duration);
        spellView.MaskOn(on, duration);
        detailView.MaskOn(on, duration);
    }
    public void SetDisplayMode(DisplayMode mode)
    {
        // Repeating the current mode is ignored, so no fades or moves restart.
        if(mode == currentMode) return;

        currentMode = mode;

        // Stops fades still running from a previous mode change on these three groups, so the new
        // fades do not compete with old ones.
        characterView.canvasGroup.DOKill();
        spellView.canvasGroup.DOKill();
        detailView.canvasGroup.DOKill();

        if(mode == DisplayMode.Equipment)
        {
            // SetUpdate(true) runs the tween on unscaled time, so the transition still plays when
            // Time.timeScale is 0.
            characterView.informationCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
            spellView.canvasGroup.DOFade(0, 0.5f).SetUpdate(true);
            statsCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
            detailView.canvasGroup.DOFade(1, 0.5f).SetUpdate(true);

            spellView.canvasGroup.interactable = false;
            spellView.canvasGroup.blocksRaycasts = false;
        }
        else if(mode == DisplayMode.Spell)
        {
            characterView.informationCanvasGroup.DOFade(0, 0.5f).SetUpdate(true);
            spellView.canvasGroup.DOFade(1, 0.5f).SetUpdate(true);
            statsCanvasGroup.DOFade(0, 0.5f).SetUpdate(true);
            detailView.canvasGroup.DOFade(1, 0.5f).SetUpdate(true);

            spellView.canvasGroup.interactable = true;
            spellView.canvasGroup.blocksRaycasts = true;
        }
        else
        {
            characterView.informationCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
            spellView.canvasGroup.DOFade(0, 0.5f).SetUpdate(true);
            statsCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
            detailView.canvasGroup.DOFade(0, 0.5f).SetUpdate(true);

            spellView.canvasGroup.interactable = false;
            spellView.canvasGroup.blocksRaycasts = false;
        }

        MoveFeatures();
    }
    void MoveFeatures()
    {
        float statsNewY = 0;
        float characterNewY = 0;

        // With statsOriginalY -200 and stats height 150: Map puts stats at -350 and the character
        // at -200; Spell moves only the character to -200; Equipment returns stats to -200 and
        // puts the character at -50, one stats height above it. None matches no case and moves
        // nothing.
        switch (currentMode)
        {
            case DisplayMode.Map:

                statsNewY = statsOriginalY - (statsRect.sizeDelta.y);
                statsCanvasGroup.transform.DOLocalMoveY(statsNewY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);

                characterNewY = statsOriginalY;
                characterView.transform.DOLocalMoveY(characterNewY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);
                break;

            case DisplayMode.Spell:

                characterNewY = statsOriginalY;
                characterView.transform.DOLocalMoveY(characterNewY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);
                break;

            case DisplayMode.Equipment:

                statsNewY = statsOriginalY;
                characterNewY = statsOriginalY + (statsRect.sizeDelta.y);

                statsCanvasGroup.transform.DOLocalMoveY(statsNewY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);
                characterView.transform.DOLocalMoveY(characterNewY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);
                break;
        }
    }
    public enum DisplayMode
    {
        None,
        Map,
        Equipment,
        Spell
    }
}
