/*
 * Runs a two-slider volume panel with a back button. Awake wires three things: hovering a slider
 * moves the selection to it, each slider writes its value into the saved settings and live audio,
 * and the back button calls Close. Between OnShow and OnHide the panel is registered for UI input.
 * OnUIInput then offers each action to the selected slider first and only afterwards uses it for
 * Up/Down selection or Cancel. UpdateView redraws after every selection change.
 */
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;

/// <summary>
/// Options panel of the title screen: music and sound volume. Cancel or the back button
/// dispatches OnClose; the owner hides the panel. The settings are saved when it hides.
/// </summary>
public class GameOptionsViewController : BaseViewController, IUIInputListener
{
    /// <summary>
    /// Close only dispatches this relay, so whatever subscribers do is the panel's whole closing
    /// behaviour.
    /// </summary>
    public Relay OnClose = new Relay();

    [SerializeField] SliderMenuItem bgmVolumeSlider;
    [SerializeField] SliderMenuItem sfxVolumeSlider;
    [SerializeField] BackButton backButton;

    /// <summary>
    /// Up/Down navigation order; selectionIndex indexes this list.
    /// </summary>
    List<InventoryMenuItem> menuItems;
    /// <summary>
    /// Index into menuItems, or -1 while touch input is active. The back button is not in
    /// menuItems, so keys never select it.
    /// </summary>
    int selectionIndex;

    void Awake()
    {
        menuItems = new List<InventoryMenuItem>()
        {
            bgmVolumeSlider,
            sfxVolumeSlider,
        };

        foreach (var item in menuItems)
        {
            // Each loop pass captures its own item, so hovering a slider selects that slider's own
            // index.
            item.OnPointerEnterRelay.AddListener(data =>
            {
                selectionIndex = menuItems.IndexOf(item);
                UpdateView();
            });
        }

        bgmVolumeSlider.OnValueChanged.AddListener(value =>
        {
            // Changes the in-memory settings and the audio volume at once; nothing reaches storage
            // until OnHide calls Save.
            Contexts.sharedInstance.framework.savedSettings.value.bgmVolume = value;
            Contexts.sharedInstance.audio.ReplaceBGMVolume(value);
        });
        sfxVolumeSlider.OnValueChanged.AddListener(value =>
        {
            Contexts.sharedInstance.framework.savedSettings.value.sfxVolume = value;
            Contexts.sharedInstance.audio.ReplaceSFXVolume(value);
        });

        backButton.OnMenuItemSubmit.AddListener(Close);
    }

    protected override void OnShow()
    {
        // Every opening starts on the first slider, not where the last visit left off.
        selectionIndex = 0;
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        UpdateView();
    }

    protected override void OnHide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        Contexts.sharedInstance.framework.savedSettings.value.Save();
    }

    void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        // The selected row takes Left and Right before Up and Down move the selection.
        if (selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerID, action))
        {
            return;
        }

        switch (action)
        {
            case UIInputActions.Up:
                // The selection stops at the ends without wrapping: Up from 0 gives Max(0, -1) =
                // 0, and Down from 1 of two rows gives Min(1, 2) = 1.
                selectionIndex = Mathf.Max(0, selectionIndex - 1);
                UpdateView();
                break;
            case UIInputActions.Down:
                selectionIndex = Mathf.Min(menuItems.Count - 1, selectionIndex + 1);
                UpdateView();
                break;
            case UIInputActions.Cancel:
                Close();
                break;
        }
    }

    void Close()
    {
        OnClose.Dispatch();
    }

    public void UpdateView()
    {
        // Touch input highlights no row.
        selectionIndex = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch ? -1 : Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);

        // Labels and slider positions are read back from the settings on every refresh, so they
        // always show the stored values.
        bgmVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_BGMVOLUME"));
        bgmVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.bgmVolume);
        sfxVolumeSlider.SetLabel(LocalizationHelper.Translate("Script/OPTIONS_SFXVOLUME"));
        sfxVolumeSlider.SetNormalizedValue(Contexts.sharedInstance.framework.savedSettings.value.sfxVolume);

        // Only the row at selectionIndex gets SetSelected(true); -1 matches no row.
        for (int i = 0; i < menuItems.Count; i++)
        {
            menuItems[i].SetSelected(i == selectionIndex);
            menuItems[i].UpdateView();
        }
        backButton.UpdateView();
    }
}
