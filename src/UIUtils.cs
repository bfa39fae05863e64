/*
 * Helpers for upgrade and inventory UI. They resize a rect to fit its text and fade a canvas group
 * in, then out again after a delay. They also run a text "pop" animation and map an elemental type
 * or spell to its icon and text color. All of the lookups read the shared InventoryConfig
 * singleton, and spell descriptions fall back to the element's look unless the spell is friendly.
 */
using System;
using CatQuest.Data;
using DG.Tweening;
using TMPro;
using UnityEngine;

public static class UIUtils
{
    /// <summary>
    /// Only the width changes, to the text's preferred width; the rect keeps its current height.
    /// </summary>
    public static void TextRectResize(TextMeshProUGUI text, RectTransform r)
    {
        r.sizeDelta = new Vector2(text.preferredWidth, r.sizeDelta.y);
    }

    /// <summary>
    /// Each call runs one full show-then-hide cycle. With the default delay, the group fades in
    /// over 0.25 s, stays up 3 s, then fades out over 0.25 s, about 3.5 s in all.
    /// </summary>
    public static void FadeInCanvasGroup(CanvasGroup canvasGroup, Action onFadedIn = null, float delaySeconds = 3)
    {
        canvasGroup.gameObject.SetActive(true);
        // Killing running tweens first stops a pending fade-out from a previous call hiding the
        // group during this fade-in. The fade starts from whatever alpha the group has now.
        canvasGroup.DOKill();

        canvasGroup.DOFade(1, 0.25f).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (onFadedIn != null)
            {
                onFadedIn();
            }

            // The fade-out is chained from the fade-in's completion, after the callback, so the
            // hold time counts from full opacity.
            FadeOutCanvasGroup(canvasGroup, delaySeconds);
        });
    }

    public static void FadeOutCanvasGroup(CanvasGroup canvasGroup, float delaySeconds)
    {
        // This also cancels an unfinished fade-in, so the fade-out always starts from the current
        // alpha.
        canvasGroup.DOKill();

        canvasGroup.DOFade(0, 0.25f)
            .SetEase(Ease.InCubic)
            .SetDelay(delaySeconds)
            .OnComplete(() =>
        {
            // Deactivating only after the fade finishes keeps the group visible while it becomes
            // transparent.
            canvasGroup.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Timeline: wait delay, then grow to 1.5x while the color blends and the text types out, then
    /// shrink back in half the duration. With delay 0.2 and duration 0.4, that is 0.2 + 0.4 + 0.2 =
    /// 0.8 s. The returned sequence lets callers kill it early.
    /// </summary>
    public static Sequence AnimateText<T>(ref TextMeshProUGUI text, T value, float duration, float delay, Color fromColor, Color toColor, TweenCallback callback = null)
    {
        text.color = fromColor;
        var seq = DOTween.Sequence();
        // Passing true makes the sequence ignore Time.timeScale, so it still plays while the game
        // is paused.
        seq.SetUpdate(true);
        seq.AppendInterval(delay);
        seq.Append(text.transform.DOScale(new Vector3(1.5f, 1.5f, 1), duration).SetEase(Ease.InOutExpo));
        seq.Join(text.DOBlendableColor(toColor, duration));
        seq.Join(text.DOText(value.ToString(), duration, true, ScrambleMode.None));
        seq.Append(text.transform.DOScale(new Vector3(1, 1, 1), duration * 0.5f).SetEase(Ease.Linear));
        if (callback != null)
        {
            seq.OnComplete(callback);
        }
        seq.Play();

        return seq;
    }

    /// <summary>
    /// Types without a case return null, so callers must cope with a missing sprite.
    /// </summary>
    public static Sprite GetIconForElement(ElementalType elementalType)
    {
        var inventoryConfig = SingletonScriptableObject<InventoryConfig>.Instance;
        switch (elementalType)
        {
            case ElementalType.Fire:
                return inventoryConfig.fireElementIcon;
            case ElementalType.Ice:
                return inventoryConfig.iceElementIcon;
            case ElementalType.Lightning:
                return inventoryConfig.lightningElementIcon;
            case ElementalType.Arcane:
                return inventoryConfig.arcaneElementIcon;
            case ElementalType.Physical:
                return inventoryConfig.physicalElementIcon;
            case ElementalType.Royal:
                return inventoryConfig.royalElementIcon;
            default:
                return null;
        }
    }

    /// <summary>
    /// Types without a case fall back to white rather than failing.
    /// </summary>
    public static Color GetTextColorForElement(ElementalType elementalType)
    {
        var inventoryConfig = SingletonScriptableObject<InventoryConfig>.Instance;
        switch (elementalType)
        {
            case ElementalType.Fire:
                return inventoryConfig.fireElementColor;
            case ElementalType.Ice:
                return inventoryConfig.iceElementColor;
            case ElementalType.Lightning:
                return inventoryConfig.lightningElementColor;
            case ElementalType.Arcane:
                return inventoryConfig.arcaneElementColor;
            case ElementalType.Physical:
                return inventoryConfig.physicalElementColor;
            case ElementalType.Royal:
                return inventoryConfig.royalElementColor;
            default:
                return Color.white;
        }
    }

    /// <summary>
    /// Friendly spells carry their own description color; every other spell is colored by its
    /// element.
    /// </summary>
    public static Color GetColorForSpellDescription(SpellData data)
    {
        var color = data.isFriendly ? data.spellDescriptionColor : GetTextColorForElement(data.elementalType);
        return color;
    }

    /// <summary>
    /// The same friendly split applies here: friendly spells show their stat icon instead of an
    /// element icon.
    /// </summary>
    public static Sprite GetIconForSpellDescription(SpellData data)
    {
        var sprite = data.isFriendly ? data.statIcon : GetIconForElement(data.elementalType);
        return sprite;
    }
}
