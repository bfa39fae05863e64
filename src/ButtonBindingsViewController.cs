/*
 * Builds and drives a rebinding menu for player 0. Awake turns off the joystick maps in the
 * "World" and "UI" categories, pairs each row key with a Rewired action and axis half, and spawns
 * one list row per entry across three scroll views. Show, ShowInTitle and OnShow fade the view in,
 * load stored bindings and register for UI input, while Hide and OnHide save bindings and
 * unregister. Navigation arrives through OnUIInput and submits through listItem_OnMenuItemSubmit,
 * which either restores default maps or hands the row to bindingsPrompt to capture a new binding.
 * The shared willHandleInput flag gates every handler and UpdateView, so it is switched off and on
 * around fades and assignments.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Rewired;
using Sigtrap.Relays;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonBindingsViewController : BaseViewController, IUIInputListener
{
	//--------------------------------------------------------------------------
	// CONSTANTS
	//--------------------------------------------------------------------------

	private const string category = "World";

	//--------------------------------------------------------------------------
	// PUBLIC VARS
	//--------------------------------------------------------------------------

	public Relay<string> OnLanguageSubmit = new Relay<string>();
	/// <summary>
	/// Close only dispatches this relay and never hides the view itself, so hiding is left to
	/// whoever listens.
	/// </summary>
	public Relay OnClose = new Relay();

	/// <summary>
	/// Pairs a Rewired action with the axis half a row binds, so one axis action can back two rows:
	/// "Move Horizontal" gives LEFT with Negative and RIGHT with Positive.
	/// </summary>
	public class AssignAction
	{
		public InputAction action;
		public AxisRange actionRange;

		public AssignAction() { }
		public AssignAction(InputAction action, AxisRange actionRange)
		{
			this.action = action;
			this.actionRange = actionRange;
		}
	}

	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------

	public CanvasGroup CanvasGroup
	{
		get { return canvasGroup; }
	}

	//--------------------------------------------------------------------------
	// SERIALIZED VARS
	//--------------------------------------------------------------------------

	[SerializeField] private ScrollRect scrollRect = null;
	/// <summary>
	/// scrollRect holds the first half of the rows, scrollRect1 the second half and scrollRect2
	/// only the middle row; ScrollToSelection moves all three by the same amount.
	/// </summary>
	[SerializeField] private ScrollRect scrollRect1 = null;
	[SerializeField] private ScrollRect scrollRect2 = null;
	[SerializeField] private GameObject listItemPrefab = null;
	/// <summary>
	/// Spacer rows placed in scrollRect2 above the middle row to push it down.
	/// </summary>
	[SerializeField] private GameObject listItemPrefabEmpty = null;
	[SerializeField] public BackButton backButton = null;
	[SerializeField] public CanvasGroup blackBackgroundCanvasGroup = null;
	public ButtonBindingsPrompt bindingsPrompt;

	//--------------------------------------------------------------------------
	// PRIVATE VARS
	//--------------------------------------------------------------------------

	Dictionary<string, AssignAction> actionsDictionary = new Dictionary<string, AssignAction>();

	/// <summary>
	/// Rows in dictionary enumeration order; selectionIndex indexes into this array, and
	/// Array.IndexOf maps a row back to its index.
	/// </summary>
	private ButtonBindingsListItem[] listItems = null;
	private int selectionIndex = 0;
	/// <summary>
	/// Gate for navigation, submits, Close, hover sounds and UpdateView; it is false during fades
	/// and while a binding is being captured.
	/// </summary>
	private bool willHandleInput = false;

	//--------------------------------------------------------------------------
	// PUBLIC METHODS
	//--------------------------------------------------------------------------

	void Awake()
	{
		//黒背景非表示
		blackBackgroundCanvasGroup.DOFade(0, 0.25f).SetUpdate(true)
                      .OnComplete(() =>
                      {
                          // Once the fade to zero ends, the background canvas is turned off.
                          // SetUpdate(true) runs the tween on unscaled time, so it still plays
                          // when the game is paused.
                          blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = false;
                      });

		// Turns off player 0's joystick maps in both categories; nothing in this class turns them
		// back on.
		ReInput.players.GetPlayer(0).controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, category );
		ReInput.players.GetPlayer(0).controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, "UI" );
		// When a name lookup yields no action, action stays null, the row gets id -1 below, and
		// its submit is ignored.
		actionsDictionary = new Dictionary<string, AssignAction>() {
            { "ATTACK", new AssignAction(ReInput.mapping.GetAction("Attack"), AxisRange.Positive)},
            { "ROLL", new AssignAction(ReInput.mapping.GetAction("Roll"), AxisRange.Positive)},
			{ "SWAP", new AssignAction(ReInput.mapping.GetAction("Swap Character"), AxisRange.Positive)},
			{ "SPELL1", new AssignAction(ReInput.mapping.GetAction("Spell1"), AxisRange.Positive)},
			{ "SPELL2", new AssignAction(ReInput.mapping.GetAction("Spell2"), AxisRange.Positive)},
            { "SPELL3", new AssignAction(ReInput.mapping.GetAction("Spell3"), AxisRange.Positive)},
            { "SPELL4", new AssignAction(ReInput.mapping.GetAction("Spell4"), AxisRange.Positive)},
            { "DEFAULTS", new AssignAction(ReInput.mapping.GetAction("Defaults"), AxisRange.Positive)},
            { "LEFT", new AssignAction(ReInput.mapping.GetAction("Move Horizontal"), AxisRange.Negative)},
            { "RIGHT", new AssignAction(ReInput.mapping.GetAction("Move Horizontal"), AxisRange.Positive)},
			{ "UP", new AssignAction(ReInput.mapping.GetAction("Move Vertical"), AxisRange.Positive)},
			{ "DOWN", new AssignAction(ReInput.mapping.GetAction("Move Vertical"), AxisRange.Negative)},
			{ "TOGGLE_INVENTORY", new AssignAction(ReInput.mapping.GetAction("ToggleInventory"), AxisRange.Positive)},
			{ "USE", new AssignAction(ReInput.mapping.GetAction("Interact"), AxisRange.Positive)},
			{ "SORT", new AssignAction(ReInput.mapping.GetAction("Sort"), AxisRange.Positive)}
		};

		selectionIndex = 0;
		// One slot per entry; with the 15 entries here, Count/2 is 7.
		listItems = new ButtonBindingsListItem[actionsDictionary.Count];

		for (int i = 0; i < actionsDictionary.Count; ++i) {
			string action = actionsDictionary.ElementAt(i).Key;
			AssignAction assignAction = actionsDictionary.ElementAt(i).Value;

			ButtonBindingsListItem listItem;
			// With Count 15, indices 0-6 go to scrollRect, 8-14 go to scrollRect1, and index 7
			// goes to scrollRect2 below 7 empty spacers, which puts it on the eighth line, under
			// both side columns.
			if( i < actionsDictionary.Count/2 ){
				listItem = Instantiate(listItemPrefab, scrollRect.content.transform).GetComponent<ButtonBindingsListItem>();
			}else if( i > actionsDictionary.Count/2 ){
				listItem = Instantiate(listItemPrefab, scrollRect1.content.transform).GetComponent<ButtonBindingsListItem>();
			}else{
				for (int j = 0; j < actionsDictionary.Count/2; ++j) {
					Instantiate(listItemPrefabEmpty, scrollRect2.content.transform);
				}
				listItem = Instantiate(listItemPrefab, scrollRect2.content.transform).GetComponent<ButtonBindingsListItem>();
			}

			
			if (assignAction.action != null)
			{
				listItem.SetAction(action, assignAction.action.id, actionsDictionary.ElementAt(i).Value);
			} 
			else 
			{
				// -1 marks a row whose action lookup returned null.
				listItem.SetAction(action, -1, actionsDictionary.ElementAt(i).Value);
			}

			listItems[i] = listItem;
			// Every row shares one submit handler, which finds the row again through listItems.
			listItem.OnMenuItemSubmit.AddListener(listItem_OnMenuItemSubmit);

			Platform platform = Contexts.sharedInstance.config.platform.value;
			// Hover selection is wired only on desktop platforms. listItem is declared inside the
			// loop, so each closure captures its own row.
			if( platform == Platform.MacOS || platform == Platform.Windows )
			{
				listItem.OnPointerEnterRelay.AddListener( _ => {
					selectionIndex = System.Array.IndexOf( listItems, listItem );
					UpdateView();
					// Hover always records the new selectionIndex, but UpdateView and the sound
					// only take effect while willHandleInput is true.
					if( willHandleInput )
					{
						Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
					}
				});
			}
			
			listItem.overrideTextColors = true;
			listItem.SetOverrideColors(
				SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor, 
				SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor);
		}

		Canvas.ForceUpdateCanvases();

		// The back button goes through Close, which does nothing while willHandleInput is false.
		backButton.OnMenuItemSubmit.AddListener( Close );
    }

    private void closeButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Only a left click closes; other mouse buttons are ignored.
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            Close();
        }
    }

    protected override void OnShow()
    {
        Debug.Log("ButtonBindingsViewController Enable");
        // Stored bindings are loaded before the refresh so the rows show them, and the selection
        // is reset to the first row on every show.
        ReInput.userDataStore.Load();

        willHandleInput = true;
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

        selectionIndex = 0;
        UpdateView();
    }

    // this will not call OnEnable()...
    public void Show()
    {
        // Input stays off for the whole fade-in. Loading bindings, enabling the canvas,
        // registering as a UI listener and the first refresh all wait until the fade ends.
        ReInput.players.GetPlayer(0).controllers.hasMouse = true;

        willHandleInput = false;

        blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = true;
        blackBackgroundCanvasGroup.DOFade( 1f, 0.25f ).SetUpdate(true);

        canvasGroup.DOFade( 1f, 0.25f ).SetUpdate(true)
                      .OnComplete(() =>
                      {
        // This must be set before UpdateView, which returns early while input is off.
        willHandleInput = true;

                          ReInput.userDataStore.Load();
                          canvas.enabled = true;
                          Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);

                          selectionIndex = 0;
                          UpdateView();
                      });
    }

    public void ShowInTitle()
    {
        // Unlike Show, this refreshes rows, loads bindings, enables the canvas and registers right
        // away; only input handling waits for the fade.
        ReInput.players.GetPlayer(0).controllers.hasMouse = true;
        
        // The flag is true only for this UpdateView call, which would return early otherwise, and
        // is then turned off until the fade-in completes.
        willHandleInput = true;
        selectionIndex = 0;
        UpdateView();
        
        willHandleInput = false;
        
        blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = true;
        blackBackgroundCanvasGroup.DOFade( 1f, 0.25f ).SetUpdate(true);
        
        canvasGroup.DOFade( 1f, 0.25f ).SetUpdate(true)
                      .OnComplete(() =>
                      {
        					willHandleInput = true;
                      });

        ReInput.userDataStore.Load();
        canvas.enabled = true;
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
    }

    protected override void OnHide()
    {
        Debug.Log("ButtonBindingsViewController Disable");
        // Current bindings are persisted before input is turned off and the listener removed.
        ReInput.userDataStore.Save();
        willHandleInput = false;
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
    }

    //this will not call OnDisable()...
    public void Hide(Action done = null)
    {
        // Player 0 keeps the mouse only when player 1 does not have it.
        ReInput.players.GetPlayer(0).controllers.hasMouse = !ReInput.players.GetPlayer(1).controllers.hasMouse;

        willHandleInput = false;

        blackBackgroundCanvasGroup.DOFade( 0f, 0.25f ).SetUpdate(true)
                      .OnComplete(() =>
                      {
                          blackBackgroundCanvasGroup.GetComponent<Canvas>().enabled = false;
                      });

		canvasGroup.DOFade( 0f, 0.25f ).SetUpdate(true)
                      .OnComplete(() =>
                      {
                          // done runs only after the fade-out tween ends; the saving, canvas
                          // change and unregistering below happen at once.
                          if (done != null)
                          {
                              done();
                          }
                      });

        ReInput.userDataStore.Save();
        // Reloading right after saving sets the live maps back to what was just stored.
        ReInput.userDataStore.Load();
        canvas.enabled = false;
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
    }

    //--------------------------------------------------------------------------
    // PRIVATE METHODS
    //--------------------------------------------------------------------------

	void listItem_OnMenuItemSubmit(ButtonBindingsListItem listItem)
	{
		// Submits are ignored while input is off, which includes the whole time a binding is being
		// captured.
		if (!willHandleInput)
		{
			return;
		}

        // Submits from a joystick are ignored, so only keyboard or mouse submits open rebinding or
        // restore defaults here.
        if (ReInput.controllers.GetLastActiveControllerType() == ControllerType.Joystick)
			return;

		// Input stays off until defaults are restored below or until the assignment dialog's
		// callback runs OnAssibnmentCallback.
		willHandleInput = false;

		selectionIndex = Array.IndexOf(listItems, listItem);
        AssignAction action;
        // If the key is missing, action stays null and the next line throws. Every row key comes
        // from actionsDictionary, so the lookup is expected to succeed. A row with no mapped
        // action turns input back on and ignores the submit.
        actionsDictionary.TryGetValue(listItem.GetAction(), out action);
        if (action.action == null) { willHandleInput = true; return; }
        // The Defaults row restores the default keyboard, mouse and joystick maps for each player
        // that GetPlayers returns, then refreshes the rows instead of opening a dialog.
        if(action.action.name == "Defaults") //if reset to default
        {
            foreach (Player player in ReInput.players.GetPlayers(true))
            {
                player.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
                player.controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
                player.controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
            }
            // The defaults replace the stored bindings; other stored preferences stay.
            ReInput.userDataStore.Save();
			willHandleInput = true;
            UpdateView();
        }
        else
        {
            // The row shows its listening state while bindingsPrompt captures a new input for this
            // action and axis half; the callback refreshes and re-enables input.
            listItem.UpdateViewListening();
            bindingsPrompt.ShowAssignmentDialog(I2.Loc.ScriptLocalization.Script.TITLE_PRESSANYBUTTON,
                    action, listItem, () =>
                    {
                        Debug.Log("ButtonBindingsViewController.ShowAssignmentDialog callback");

                        StartCoroutine(OnAssibnmentCallback());
                    });
        }

		// The button sound plays for both Defaults and a started assignment, but not after the
		// early returns above.
		Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX );
	}

	/// <summary>
	/// Refreshes the rows with input briefly on, keeps input off for the rest of this frame, and
	/// turns it back on after one yielded frame, so UI input that arrives before then is ignored.
	/// </summary>
	IEnumerator OnAssibnmentCallback()
	{
		this.willHandleInput = true;
		UpdateView();

		this.willHandleInput = false;
		
		yield return null;
		this.willHandleInput = true;
	}

	/// <summary>
	/// Passes each row its own stored action, id and AssignAction again, marks only the row at
	/// selectionIndex as selected, then scrolls and refreshes the back button. It does nothing
	/// while input is off.
	/// </summary>
	private void UpdateView()
	{
		if (!willHandleInput)
		{
			return;
		}

		for (int i = 0; i < listItems.Length; ++i)
		{
			ButtonBindingsListItem listItem = listItems[i];
			listItem.SetAction(
				listItem.GetAction(), 
				listItem.GetId(),
				listItem.GetAssignAction());

			listItem.SetSelected(i == selectionIndex);
			listItem.UpdateView();
		}
		ScrollToSelection();

        backButton.UpdateView();
	}

	void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
	{
		if (!willHandleInput)
		{
			return;
		}

		// The selected row gets the input first; navigation and Cancel run only when its
		// HandleInput returns false.
		if( listItems[selectionIndex].HandleInput( playerID, action ) )
			return;

		switch (action)
		{
		case UIInputActions.Up:
			// Up stops at the first row.
			selectionIndex = Mathf.Max(0, selectionIndex - 1);
			UpdateView();
			ScrollToSelection();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			break;
		case UIInputActions.Down:
			// Moving down past the last row wraps to the middle row: with 15 rows, Min turns 14 +
			// 1 into 15, which becomes 15/2 = 7.
			selectionIndex = Mathf.Min(listItems.Length, selectionIndex + 1);
			if(selectionIndex == listItems.Length) selectionIndex = listItems.Length/2;
			UpdateView();
			ScrollToSelection();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			break;
		case UIInputActions.Left:
			// Left jumps back Length/2 + 1 rows, to the same line in the left column: with 15
			// rows, 9 goes to 1, and 7 clamps to 0.
			selectionIndex = Mathf.Max(0, selectionIndex - listItems.Length/2 - 1);
			UpdateView();
			ScrollToSelection();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			break;
		case UIInputActions.Right:
			// Right jumps forward Length/2 + 1 rows: with 15 rows, 1 goes to 9 and 6 goes to 14,
			// while 7 or later clamps to 14.
			selectionIndex = Mathf.Min(listItems.Length - 1, selectionIndex + listItems.Length/2 + 1);
			UpdateView();
			ScrollToSelection();
			Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
			break;
		case UIInputActions.Cancel:
			Close();
			break;
		}
	}

	private void Close()
	{
		if (!willHandleInput)
		{
			return;
		}

		// Input is turned off before dispatching, so a second Close or a submit that comes during
		// the hide is ignored.
		willHandleInput = false;

		OnClose.Dispatch();
	}

	private void ScrollToSelection()
	{
		// All three lists tween to 1 - index/(Length - 1) over 0.2 seconds of unscaled time: with
		// 15 rows, index 0 gives 1 (the top), 7 gives 0.5 and 14 gives 0 (the bottom).
		scrollRect .DOVerticalNormalizedPos(1f - (float)selectionIndex / (float)(listItems.Length - 1), 0.2f).SetUpdate(true);
		scrollRect1.DOVerticalNormalizedPos(1f - (float)selectionIndex / (float)(listItems.Length - 1), 0.2f).SetUpdate(true);
		scrollRect2.DOVerticalNormalizedPos(1f - (float)selectionIndex / (float)(listItems.Length - 1), 0.2f).SetUpdate(true);
	}
}
