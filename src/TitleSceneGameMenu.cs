/*
 * Builds the title menu from seven item views, drops items by saved-game state and platform, and
 * routes navigation to the selected item. Initialize must run before Show or HandleInput because
 * it fills menuItems and wires submit handlers. Submit handlers open the save slot screen,
 * options, credits or a cloud sync panel and call Deactivate, so HandleInput swallows input while
 * the sub-screen is up. Each close or finish callback calls Activate again. Starting a game
 * rumbles two controllers and passes showIntro to the callback given to Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TitleSceneGameMenu : MonoBehaviour, IInputHandler
{
	[Header("[ Game Menu ]")]
	[SerializeField] private CanvasGroup canvasGroup;
	[SerializeField] private TitleSceneMenuItemView continueMenuItem;
	[SerializeField] private TitleSceneMenuItemView newGameMenuItem;
	[SerializeField] private TitleSceneMenuItemView loadGameMenuItem;
	[SerializeField] private TitleSceneMenuItemView optionsMenuItem;
	[SerializeField] private TitleSceneMenuItemView quitMenuItem;
    [SerializeField] private TitleSceneMenuItemView syncMenuItem;
    [SerializeField] private TitleSceneMenuItemView creditsMenuItem;
    [SerializeField] private SavedGameSlotSelectViewController savedGameSlotSelect;
	[SerializeField] private GameOptionsViewController gameOptions;
	[SerializeField] private CreditsViewController credits;
    [Header("[ Sync ]")]
    [SerializeField] private Canvas syncPanelCanvas;
    [SerializeField] private CanvasGroup syncPanelCanvasGroup;
    [SerializeField] private SyncPanel syncPanel;
    /// <summary>
    /// List order sets the Up/Down order and what selectionIndex means; sync and credits come
    /// before quit here, which differs from the field order.
    /// </summary>
    private List<TitleSceneMenuItemView> menuItems;
    private List<string> saveGamePaths = new List<string>(3)
    {
        Constants.Paths.SavedGame1,
        Constants.Paths.SavedGame2,
        Constants.Paths.SavedGame3,
    };
    /// <summary>
    /// -1 means nothing is highlighted, which UpdateView forces under touch input.
    /// </summary>
    private int selectionIndex;
    /// <summary>
    /// While true, HandleInput reports every action as handled without acting, so a sub-screen
    /// opened over the menu is the only one that responds.
    /// </summary>
    private bool inputHandledBySubMenus;
    private Action<bool> startGame;
    private RectTransform rectTransform;
	private InputContext inputContext;

    private void Awake()
	{
		inputContext = Contexts.sharedInstance.input;
		rectTransform = transform as RectTransform;
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
        // The menu starts hidden and offset to x 80; Show slides it to -40 and Hide slides it
        // back.
        rectTransform.anchoredPosition = new Vector2(80, 0);
    }

    public void Initialize(Action<bool> startGame)
    {
        this.startGame = startGame;
        continueMenuItem.OnMenuItemSubmit.AddListener(continueMenuItem_OnMenuItemSubmit);
        newGameMenuItem.OnMenuItemSubmit.AddListener(newGameMenuItem_OnMenuItemSubmit);
        loadGameMenuItem.OnMenuItemSubmit.AddListener(loadGameMenuItem_OnMenuItemSubmit);
        optionsMenuItem.OnMenuItemSubmit.AddListener(optionsMenuItem_OnMenuItemSubmit);
        quitMenuItem.OnMenuItemSubmit.AddListener(quitMenuItem_OnMenuItemSubmit);
        syncMenuItem.OnMenuItemSubmit.AddListener(syncMenuItem_OnMenuItemSubmit);
        creditsMenuItem.OnMenuItemSubmit.AddListener(creditsMenuItem_OnMenuItemSubmit);
        menuItems = new List<TitleSceneMenuItemView>()
        {
            continueMenuItem,
            newGameMenuItem,
            loadGameMenuItem,
            optionsMenuItem,
            syncMenuItem,
            creditsMenuItem,
            quitMenuItem,
        };

        // Continue and Load are removed only when all three save slots are empty; one existing
        // save keeps both.
        bool noSavedGames = !SavedGame.HasSavedGame(Constants.Paths.SavedGame1) &&
                            !SavedGame.HasSavedGame(Constants.Paths.SavedGame2) &&
                            !SavedGame.HasSavedGame(Constants.Paths.SavedGame3);
        if (noSavedGames)
        {
            continueMenuItem.gameObject.SetActive(false);
            menuItems.Remove(continueMenuItem);
            loadGameMenuItem.gameObject.SetActive(false);
            menuItems.Remove(loadGameMenuItem);
        }
        Platform platform = Contexts.sharedInstance.config.platform.value;
        // Sync stays only on iOS, MacOS and tvOS.
        bool isThereNoCloudSave = platform != Platform.iOS && platform != Platform.MacOS && platform != Platform.tvOS;
        if (isThereNoCloudSave)
        {
            syncMenuItem.gameObject.SetActive(false);
            menuItems.Remove(syncMenuItem);
        }
        bool hideQuit = platform == Platform.PS4 || platform == Platform.Switch || 
                        platform == Platform.XboxOne || platform == Platform.iOS || 
                        platform == Platform.tvOS;
        if (hideQuit)
        {
            quitMenuItem.gameObject.SetActive(false);
            menuItems.Remove(quitMenuItem);
        }

        for (int i = 0; i < menuItems.Count; i++)
        {
            // Need to capture modified variable.
            TitleSceneMenuItemView item = menuItems[i];
            item.OnPointerEnterRelay.AddListener((data) =>
            {
                // Hovering selects the item under the pointer by looking up its position in the
                // filtered list, though under touch input UpdateView sets the index back to -1
                // right away.
                selectionIndex = menuItems.IndexOf(item);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
            });
        }
        // Stays invisible and non-interactive until Show is called.
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
        InitializeSyncPanel();
        UpdateView();
    }

    public void TearDown()
    {
        continueMenuItem.OnMenuItemSubmit.RemoveListener(continueMenuItem_OnMenuItemSubmit);
        newGameMenuItem.OnMenuItemSubmit.RemoveListener(newGameMenuItem_OnMenuItemSubmit);
        loadGameMenuItem.OnMenuItemSubmit.RemoveListener(loadGameMenuItem_OnMenuItemSubmit);
        optionsMenuItem.OnMenuItemSubmit.RemoveListener(optionsMenuItem_OnMenuItemSubmit);
        quitMenuItem.OnMenuItemSubmit.RemoveListener(quitMenuItem_OnMenuItemSubmit);
        syncMenuItem.OnMenuItemSubmit.RemoveListener(syncMenuItem_OnMenuItemSubmit);
        creditsMenuItem.OnMenuItemSubmit.RemoveListener(creditsMenuItem_OnMenuItemSubmit);
        // Only items left in menuItems got pointer listeners, so clearing these covers every hover
        // handler added in Initialize.
        foreach (TitleSceneMenuItemView item in menuItems)
        {
            item.OnPointerEnterRelay.RemoveAll();
        }
    }

	public bool HandleInput(int playerId, UIInputActions action)
	{
        if (inputHandledBySubMenus)
        {
            return true;
        }
        // The selected item gets the action first; with index -1 no item is asked.
        bool handled = selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerId, action);
        if (handled)
        {
            return true;
        }

        switch (action)
        {
            case UIInputActions.Up:
                // Clamped rather than wrapped: Up at index 0 stays at 0 but still plays the
                // selection sound.
                selectionIndex = Mathf.Max(0, selectionIndex - 1);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
                return true;
            case UIInputActions.Down:
                // With five items, Down from index 4 stays at 4.
                selectionIndex = Mathf.Min(menuItems.Count - 1, selectionIndex + 1);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
                return true;
            default:
                return false;
        }
    }

	public void Show()
	{
		selectionIndex = 0;
        UpdateView();
        canvasGroup.blocksRaycasts = canvasGroup.interactable = true;
        // Killing running tweens stops a half-finished Hide fade or slide from fighting this one;
        // SetUpdate(true) makes both tweens run on unscaled time, so they still play when the time
        // scale is zero.
        canvasGroup.DOKill();
		canvasGroup.DOFade(1, 0.25f).SetUpdate(true);
        rectTransform.DOKill();
        rectTransform.DOAnchorPosX(-40, 0.25f).SetUpdate(true);
        Activate();
	}

	public void Hide()
	{
        canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
        canvasGroup.DOKill();
        canvasGroup.DOFade(0, 0.15f).SetUpdate(true);
        rectTransform.DOKill();
        rectTransform.DOAnchorPosX(80, 0.15f).SetUpdate(true);
        Deactivate();
    }

    public void Activate()
    {
        foreach (TitleSceneMenuItemView item in menuItems)
        {
            item.Activate();
        }
        inputHandledBySubMenus = false;
    }

    public void Deactivate()
    {
        foreach (TitleSceneMenuItemView item in menuItems)
        {
            item.Deactivate();
        }
        inputHandledBySubMenus = true;
    }

    public void UpdateView()
    {
        // With touch (pointer) input nothing is highlighted (index -1); otherwise the index is clamped into
        // the list, for example 9 becomes 4 with five items.
        selectionIndex = inputContext.inputSystemType.value == InputSystemType.Touch ? -1 :
                         Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);
        for (int i = 0; i < menuItems.Count; i++)
        {
            menuItems[i].SetSelected(selectionIndex == i);
            menuItems[i].UpdateView();
        }
		// The options and slot select views are refreshed along with the items, so one call
		// updates every screen this menu owns.
		gameOptions.UpdateView();
		savedGameSlotSelect.UpdateView();
	}

	private void continueMenuItem_OnMenuItemSubmit()
	{
        // Picks the most recently modified local save; when none is found the game still starts
        // without setting one.
        SavedGame save = GetLatestSavedGame();
        if (save != null)
        {
            Contexts.sharedInstance.gameState.SetSavedGame(save);
        }
        StartGame();
    }

	private void newGame()
	{
        // The slot select screen is shared by New Game and Load Game, so old handlers are cleared
        // first; otherwise both start paths would fire on one submit.
        savedGameSlotSelect.OnSlotSubmit.RemoveAll();
        savedGameSlotSelect.OnClose.RemoveAll();
        savedGameSlotSelect.OnSlotSubmit.AddListener((path) =>
        {
            savedGameSlotSelect.Hide();
            // The chosen slot path is not used here; a new game always asks for the intro scene.
            StartGame(true);
        });
        savedGameSlotSelect.OnClose.AddListener(() =>
        {
            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
            savedGameSlotSelect.Hide();
            Activate();
        });
        savedGameSlotSelect.SetMode(SavedGameSlotSelectViewController.Mode.Save);
        savedGameSlotSelect.Show();
        Deactivate();
        Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.pageChangedSFX);
    }

    private void newGameMenuItem_OnMenuItemSubmit()
	{
        newGame();

    }

	private void loadGameMenuItem_OnMenuItemSubmit()
	{
        savedGameSlotSelect.OnSlotSubmit.RemoveAll();
        savedGameSlotSelect.OnClose.RemoveAll();
        savedGameSlotSelect.OnSlotSubmit.AddListener((path) =>
        {
            savedGameSlotSelect.Hide();
            // Loading starts without the intro, so the overworld scene data is used.
            StartGame();
        });
        savedGameSlotSelect.OnClose.AddListener(() =>
        {
            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
            savedGameSlotSelect.Hide();
            Activate();
        });
        savedGameSlotSelect.SetMode(SavedGameSlotSelectViewController.Mode.Load);
        savedGameSlotSelect.Show();
        Deactivate();
        Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.pageChangedSFX);
    }

	private void optionsMenuItem_OnMenuItemSubmit()
	{
		gameOptions.OnClose.RemoveAll();
		gameOptions.OnClose.AddListener(() =>
		{
            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
            gameOptions.Hide();
            Activate();
        });
		Deactivate();
		gameOptions.Show();
        Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.pageChangedSFX);
    }

	private void quitMenuItem_OnMenuItemSubmit()
	{
        UnityEngine.Application.Quit();
	}

    private void syncMenuItem_OnMenuItemSubmit()
    {
        StartCoroutine(RefreshCloudSavedGames());
    }

    private void creditsMenuItem_OnMenuItemSubmit()
    {
        credits.OnClose.RemoveAll();
        // Unlike the other sub-screens, credits' close handler does not call Hide; it only plays a
        // sound and gives input back to the menu.
        credits.OnClose.AddListener(() =>
        {
            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
            Activate();
        });
        Deactivate();
        credits.Show();
    }

    private void StartGame(bool showIntro = false)
	{
        // Gives a medium rumble to controllers 0 and 1 before handing control to the start
        // callback.
        VibrationController.Instance.MediumRumble(0);
        VibrationController.Instance.MediumRumble(1);
        startGame.Invoke(showIntro);
    }

    private SavedGame GetLatestSavedGame()
    {
        // Starts at DateTime.MinValue with a strict greater-than test, so null entries are
        // skipped, ties keep the earlier save, and an empty list returns null.
        var max = DateTime.MinValue;
        SavedGame saveSlot = null;
        foreach (SavedGame savedGame in SavedGameHelper.localSavedGames)
        {
            if (savedGame != null && savedGame.metadata.modificationDate > max)
            {
                max = savedGame.metadata.modificationDate;
                saveSlot = savedGame;
            }
        }
        return saveSlot;
    }

    private void InitializeSyncPanel()
    {
        syncPanelCanvas.enabled = false;
        syncPanelCanvasGroup.alpha = 0;
        syncPanelCanvasGroup.blocksRaycasts = syncPanelCanvasGroup.interactable = false;
    }

    /// <summary>
    /// Disables menu input, fades the sync panel in on scaled time, shows its animation for a fixed
    /// seven scaled seconds, then fades it out and turns the canvas off when the fade ends. It then
    /// fetches cloud saves and gives input back to the menu only when the conflict check calls its
    /// callback.
    /// </summary>
    private IEnumerator RefreshCloudSavedGames()
    {
        Deactivate();
        syncPanelCanvas.enabled = true;
        syncPanelCanvasGroup.blocksRaycasts = syncPanelCanvasGroup.interactable = true;
        syncPanelCanvasGroup.DOKill();
        syncPanelCanvasGroup.DOFade(1, 0.25f);
        syncPanel.StartAnimation();
        yield return new WaitForSeconds(7);
        syncPanel.StopAnimation();
        syncPanelCanvasGroup.DOFade(0, 0.25f).OnComplete(() =>
        {
            syncPanelCanvas.enabled = false;
        });
        CloudServiceManager.Instance.FetchSavedGames();
        CloudServiceManager.Instance.CheckForConflicts(() =>
        {
            Debug.Log("Conflicts resolved.");
            Activate();
        });
    }
}
