/*
 * Runs a modal prompt that captures one new keyboard or mouse binding for a gameplay action using
 * Rewired's InputMapper. ShowAssignmentDialog stores the caller's callback, list row and action,
 * then starts a coroutine. A frame later the coroutine starts both mappers on player 0's "World"
 * keyboard and mouse maps and disables the "UI" maps. Mapper events drive everything after that.
 * OnConflictFound chooses to replace, reject or cancel, OnInputMapped removes duplicates and
 * mirrors the new key or button into the UI maps, and OnStopped turns the UI maps back on.
 */
using System;
using UnityEngine;

public class ButtonBindingsPrompt : MonoBehaviour, IUIInputListener
{
    [SerializeField] Canvas     canvas;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Transform  messageBoxTransform;
    [SerializeField] TMPro.TextMeshProUGUI messageBoxText;
    [SerializeField] ButtonHint submitButtonHint;
    [SerializeField] BackButton backButton;
    [SerializeField] StaticAnimation arrowAnimation;

    /// <summary>
    /// Supplied by the caller and set to null once invoked; ShowProhibitAction's delayed callback
    /// reads a null value as "the prompt was closed meanwhile".
    /// </summary>
    Action warningCompleteCallback;

    /// <summary>
    /// Row that shows the rejection feedback when a reserved key or button is refused.
    /// </summary>
    ButtonBindingsListItem _listItem;

    /// <summary>
    /// Both mappers listen at once for the same action, so the binding can come from either device;
    /// every outcome handler stops both.
    /// </summary>
    Rewired.InputMapper inputMapper_keyboard = new Rewired.InputMapper();
    Rewired.InputMapper inputMapper_mouse    = new Rewired.InputMapper();

    /// <summary>
    /// "World" names the gameplay map category and "UI" the menu maps that mirror some gameplay
    /// bindings; layout is used only when StartRebind looks up the maps.
    /// </summary>
    const string category   = "World";
    const string layout     = "Default";
    const string uiCategory = "UI";

    /// <summary>
    /// Source of the action id and action range placed in both mapper contexts.
    /// </summary>
    ButtonBindingsViewController.AssignAction assignAction;

    /// <summary>
    /// Looked up again on every access rather than cached.
    /// </summary>
    Rewired.Player player
    {
        get
        {
            return Rewired.ReInput.players.GetPlayer( 0 );
        }
    }

    /// <summary>
    /// Starts fully hidden: transparent, canvas off and message box scaled to zero.
    /// </summary>
    void Awake()
    {
        canvasGroup.alpha                 = 0f;
        canvas.enabled                    = false;
        messageBoxTransform.localScale    = Vector3.zero;
        InitializeCloseButton();
    }

    void OnEnable()
    {
        // Without Rewired ready, no options are set and no events are subscribed; OnDisable's
        // removals are then harmless, because removing an unsubscribed delegate does nothing in
        // C#.
        if ( !Rewired.ReInput.isReady )
        {
            return;
        }

        // Set default conflict checking to allow remapping a previously assigned control
        inputMapper_mouse.options.ignoreMouseXAxis   = true;
        // The mouse mapper ignores both movement axes and refuses axes, so only mouse buttons can
        // be captured.
        inputMapper_mouse.options.ignoreMouseYAxis   = true;
        inputMapper_mouse.options.allowAxes          = false;
        inputMapper_keyboard.options.allowButtonsOnFullAxisAssignment    = false;
        // Shift, Ctrl and similar keys bind as ordinary keys immediately, with no hold time
        // required.
        inputMapper_keyboard.options.allowKeyboardModifierKeyAsPrimary   = true;
        inputMapper_keyboard.options.holdDurationToMapKeyboardModifierKeyAsPrimary = 0f;
        inputMapper_mouse.options.allowButtonsOnFullAxisAssignment = false;
        inputMapper_keyboard.options.checkForConflicts = true;
        inputMapper_keyboard.options.checkForConflictsWithSystemPlayer       = true;
        inputMapper_keyboard.options.checkForConflictsWithSelf               = true;
        // Conflicts default to Replace, but OnConflictFound answers every conflict itself through
        // responseCallback.
        inputMapper_keyboard.options.defaultActionWhenConflictFound          = Rewired.InputMapper.ConflictResponse.Replace;
        inputMapper_mouse.options.checkForConflicts                          = true;
        inputMapper_mouse.options.checkForConflictsWithSystemPlayer          = true;
        inputMapper_keyboard.options.checkForConflictsWithSelf               = true;
        inputMapper_mouse.options.defaultActionWhenConflictFound             = Rewired.InputMapper.ConflictResponse.Replace;

        // The two mappers share one handler per event, so the handlers read nothing
        // device-specific from which mapper raised the event.
        inputMapper_keyboard.InputMappedEvent  += OnInputMapped;
        inputMapper_keyboard.ConflictFoundEvent += OnConflictFound;
        inputMapper_keyboard.StoppedEvent       += OnStopped;

        inputMapper_mouse.InputMappedEvent     += OnInputMapped;
        inputMapper_mouse.ConflictFoundEvent    += OnConflictFound;
        inputMapper_mouse.StoppedEvent          += OnStopped;
    }

    void OnDisable()
    {
        inputMapper_keyboard.InputMappedEvent  -= OnInputMapped;
        inputMapper_keyboard.ConflictFoundEvent -= OnConflictFound;
        inputMapper_keyboard.StoppedEvent       -= OnStopped;

        inputMapper_mouse.InputMappedEvent     -= OnInputMapped;
        inputMapper_mouse.ConflictFoundEvent    -= OnConflictFound;
        inputMapper_mouse.StoppedEvent          -= OnStopped;
    }

    /// <summary>
    /// The fields are stored before ShowMessage so the coroutine and the mapper events can read
    /// them. The submit hint is hidden because the back button is the only way out of the prompt.
    /// </summary>
    public void ShowAssignmentDialog( string message, ButtonBindingsViewController.AssignAction action, ButtonBindingsListItem listItem, Action onCompleteCallback )
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener( this );

        warningCompleteCallback = onCompleteCallback;
        _listItem = listItem;
        assignAction = action;

        submitButtonHint.Hide();
        ShowMessage();
    }

    /// <summary>
    /// Same teardown as Hide but with a different sound; neither stops the mappers nor invokes the
    /// callback, so callers do that first.
    /// </summary>
    public void HideCancel()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener( this, true );
        arrowAnimation.EndAnimation();
        Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX );
    }

    public void Hide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener( this, true );
        arrowAnimation.EndAnimation();
        Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.equipmentEquippedSFX );
    }

    void ShowMessage()
    {
        // The mappers start a frame after this call because StartRebind yields once.
        StartCoroutine( StartRebind() );

        backButton.UpdateView();
        backButton.gameObject.SetActive( true );
        Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX );
    }

    System.Collections.IEnumerator StartRebind()
	{
		// Setup input mapper for adding new assignment and either taking input from keyboard or joystick

        Rewired.ControllerMap keyboardMap    = player.controllers.maps.GetMap( Rewired.ControllerType.Keyboard, 0, category, layout );
        Rewired.ControllerMap mouseMap       = player.controllers.maps.GetMap( Rewired.ControllerType.Mouse, 0, category, layout );

        // wait an extra frame before listening for input so the button press (if from a button kicking off a rebind) is not detected
        yield return null;

        // Happens after the yield, so the press that opened the prompt is not captured as the new
        // binding.
        StartInputMappers( keyboardMap, mouseMap );
        // Turns the UI maps off while capturing so the pressed key does not also drive the menu;
        // OnStopped turns them back on.
        player.controllers.maps.SetMapsEnabled( false, uiCategory );
	}

    void StartInputMappers( Rewired.ControllerMap keyboardMap, Rewired.ControllerMap mouseMap )
    {
        // Both contexts carry the same action id and range, so a Move Horizontal negative rebind
        // targets the same half-axis on either device.
        inputMapper_keyboard.Start( new Rewired.InputMapper.Context
        {
            actionId        = assignAction.action.id,
            controllerMap   = keyboardMap,
            actionRange     = assignAction.actionRange
        } );

        inputMapper_mouse.Start( new Rewired.InputMapper.Context
        {
            actionId        = assignAction.action.id,
            controllerMap   = mouseMap,
            actionRange     = assignAction.actionRange
        } );
    }

    /// <summary>
    /// The body is empty, so UI input delivered while registered has no effect here.
    /// </summary>
    public void OnUIInput( GUIEntity entity, int playerID, UIInputActions action)
    {
        
    }

    void InitializeCloseButton()
    {
        backButton.OnMenuItemSubmit.AddListener( OnBackSubmit, false );
    }

    void OnBackSubmit()
    {
        // StopAllCoroutines prevents a pending StartRebind from starting the mappers after the
        // prompt is gone. The callback is set to null so a pending rejection callback restores the
        // row instead of restarting.
        StopAllCoroutines();
        inputMapper_keyboard.Stop();
        inputMapper_mouse.Stop();

        warningCompleteCallback?.Invoke();
        warningCompleteCallback = null;
        Hide();
    }

    void OnInputMapped( Rewired.InputMapper.InputMappedEventData data )
    {
        // Stopped first so no further input is captured while the maps are edited below.
        inputMapper_keyboard.Stop();
        inputMapper_mouse.Stop();
        
        Rewired.ActionElementMap aem = data.actionElementMap;
        Debug.LogFormat( "Remapped: {0} to {1}", aem.actionDescriptiveName, aem.elementIdentifierName );

        Rewired.ControllerMap aemControllerMap          = data.actionElementMap.controllerMap;
        // Looked up as the first map in each category, so each device has one World map and one UI
        // map to edit.
        Rewired.ControllerMap uiKeyboardMap             = player.controllers.maps.GetFirstMapInCategory( player.controllers.Keyboard, uiCategory );
        Rewired.ControllerMap keyboardMap               = player.controllers.maps.GetFirstMapInCategory( player.controllers.Keyboard, category );
        Rewired.ControllerMap mouseMap                  = player.controllers.maps.GetFirstMapInCategory( player.controllers.Mouse, category );
        Rewired.ControllerMap uiMouseMap                = player.controllers.maps.GetFirstMapInCategory( player.controllers.Mouse, uiCategory );

        // 기존 단어 할당하고'동사명에 해당하는 모든 동사명을 삭제합니다
        if ( aemControllerMap == mouseMap )
        {
            // A new binding replaces the action on both devices. For example, binding Interact to
            // E removes the other Interact elements with the same pole from the keyboard map and
            // from the mouse map, keeping only E.
            Debug.LogFormat( "Delete all other elements of the {0} action in this {1} map", aem.actionDescriptiveName, aemControllerMap.controllerType );
            DeleteActions( aemControllerMap, aem, aem.actionId );
            Debug.LogFormat( "Delete all other elements of the {0} action in the {1} map", aem.actionDescriptiveName, keyboardMap.controllerType );
            DeleteActions( keyboardMap, aem, aem.actionId );
        }

        if ( aemControllerMap == keyboardMap )
        {
            Debug.LogFormat( "Delete all other elements of the {0} action in this {1} map", aem.actionDescriptiveName, aemControllerMap.controllerType );
            DeleteActions( aemControllerMap, aem, aem.actionId );
            Debug.LogFormat( "Delete all other elements of the {0} action in the {1} map", aem.actionDescriptiveName, mouseMap.controllerType );
            DeleteActions( mouseMap, aem, aem.actionId );
        }

        // UI에서 동사를 찾아 삭제
        Debug.LogFormat( "Delete all appropriate elements of the {0} action in the UI maps", aem.actionDescriptiveName );
        // The matching UI action, such as UISubmit for Interact, loses its old elements on both UI
        // maps before the new one is added.
        DeleteActions( uiKeyboardMap, aem, GetActionIdUI( aem.actionDescriptiveName ));
        DeleteActions( uiMouseMap, aem, GetActionIdUI( aem.actionDescriptiveName ));

        // UI에는 기존 매핑된 단어가 추가됩니다
        int ui_idx = GetActionIdUI( aem.actionDescriptiveName );
        // Mirroring happens only for names GetActionIdUI maps to a positive id; unmapped names
        // return -1 and are skipped.
        Rewired.ActionElementMap filler;
        if ( ui_idx > 0 && aemControllerMap == keyboardMap )
        {
            Debug.LogFormat( "Add an appropriate element of the {0} action in the UI {1} map", aem.actionDescriptiveName, uiKeyboardMap.controllerType );
                    
            // Copies the key code and pole but no modifier flags, so the UI copy of Shift+E would
            // be plain E. Move Left binding J gives J on the negative side of UIHorizontal.
            Rewired.ElementAssignment newKeyboardElementAssignment = new Rewired.ElementAssignment(
                aem.keyCode,
                Rewired.ModifierKeyFlags.None,
                ui_idx,
                aem.axisContribution
            );
            if ( uiKeyboardMap.ReplaceOrCreateElementMap( newKeyboardElementAssignment, out filler ))
                Debug.LogFormat( "Added: {0} ({1}) to {2} map", filler.actionDescriptiveName, filler.elementIdentifierName, uiKeyboardMap.controllerType );
        }

        if ( ui_idx > 0 && aemControllerMap == mouseMap )
        {
            Debug.LogFormat( "Add a appropriate element of the {0} action in the UI {1} map", aem.actionDescriptiveName, uiMouseMap.controllerType );
            
            // Mouse elements are identified by element id rather than key code.
            Rewired.ElementAssignment newMouseElementAssignment = new Rewired.ElementAssignment(
                aem.elementIdentifierId,
                ui_idx,
                aem.axisContribution );
            if ( uiMouseMap.ReplaceOrCreateElementMap( newMouseElementAssignment, out filler ))
                Debug.LogFormat( "Added: {0} ({1}) to {2} map", filler.actionDescriptiveName, filler.elementIdentifierName, uiMouseMap.controllerType );
        }

        // 서비스 맵에 할당 추가

        Debug.LogFormat( "Add the service map {0} action in the World {1} map", aem.elementIdentifierName, mouseMap.controllerType );
        // A new left mouse button binding also gets a positive "Defaults" button element in the
        // World mouse map.
        int actionId_of_Defaults = Rewired.ReInput.mapping.GetActionId( "Defaults" );
        if ( aem.elementIdentifierName == "Left Mouse Button" )
            mouseMap.CreateElementMap( actionId_of_Defaults, Rewired.Pole.Positive, aem.elementIdentifierId, Rewired.ControllerElementType.Button, Rewired.AxisRange.Positive, false );

        DebugMapping();

        // Invoked without a null check, so this path relies on ShowAssignmentDialog having stored
        // a callback.
        warningCompleteCallback();
        warningCompleteCallback = null;
        Hide();
    }

    // 4가지 매핑의 Action Element Map을 사용하여 클래스와 모든 동작에 일치하는 아이템의 수를 제거합니다
    // 이렇게 하면 새로운 바인딩에 의해 중복된 바인딩이 이미 생성되지 않습니다.
    void DeleteActions( Rewired.ControllerMap controllerMap, Rewired.ActionElementMap aem, int actionId )
    {
        // Works on an array taken before any deletion and deletes by element id, so removals do
        // not disturb the loop.
        Rewired.ActionElementMap[] buttonMaps = controllerMap.GetButtonMaps();
        for ( int i = 0; i < buttonMaps.Length; ++i )
        {
            if ( buttonMaps[ i ] == aem )
                continue;
            if ( buttonMaps[i].actionId != actionId )
                continue;
            // Filtering on pole keeps the other half of an axis. Rebinding Move Horizontal
            // negative leaves its positive keys in place.
            if ( buttonMaps[i].axisContribution != aem.axisContribution ) // Negative or Positive? 
                continue;
            // Reserved keys survive. With LeftArrow and A on Move Horizontal negative, binding J
            // removes A but keeps LeftArrow.
            if ( ProhibitedKey( buttonMaps[i].keyCode ))
                continue;
            controllerMap.DeleteElementMap( buttonMaps[i].id );
            Debug.LogFormat( "Deleted: {0}({1}) in the {2} map", buttonMaps[i].actionDescriptiveName, buttonMaps[i].elementIdentifierName, controllerMap.controllerType );
        }
    }

    void OnStopped( Rewired.InputMapper.StoppedEventData data )
	{
        // Re-enables the UI maps turned off in StartRebind whenever a mapper stops.
        player.controllers.maps.SetMapsEnabled( true, uiCategory );
    }

    bool ProhibitedKey( KeyCode keyCode )
    {
        // Reserved navigation and menu keys: arrows, brackets, Return, minus and equals.
        switch ( keyCode )
        {
            case KeyCode.UpArrow:
            case KeyCode.RightArrow:
            case KeyCode.DownArrow:
            case KeyCode.LeftArrow:
            case KeyCode.LeftBracket:
            case KeyCode.RightBracket:
            case KeyCode.Return:
            case KeyCode.Minus:
            case KeyCode.Equals:
                return true;
        }

        return false;
    }

    bool ProhibitedActions( Rewired.InputAction inputAction )
    {
        // Actions that may not take the left mouse button, matched by descriptive name.
        switch ( inputAction.descriptiveName )
        {
            case "Interact":
            case "Swap Character":
            case "ToggleInventory":
            case "Sort":
            case "Move Horizontal":
            case "Move Vertical":
            case "Spell1":
            case "Spell2":
            case "Spell3":
            case "Spell4":
                return true;
        }
        return false;
    }

    void ShowProhibitAction( Rewired.InputMapper.ConflictFoundEventData data )
    {
        // Ignore rejects the captured input and leaves the existing binding unchanged.
        data.responseCallback( Rewired.InputMapper.ConflictResponse.Ignore );
        inputMapper_keyboard.Stop();
        inputMapper_mouse.Stop();

        Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX );
        // The list item shows the rejection first. Its callback then restarts the coroutine, which
        // waits one frame again before listening. If the back button has closed the prompt
        // meanwhile, the row shows its binding again instead.
        _listItem.UpdateViewProhibitedKey( () =>
        {
            if ( warningCompleteCallback != null )
                StartCoroutine( StartRebind() );
            else
                _listItem.UpdateView();
        } );
    }

    void OnConflictFound( Rewired.InputMapper.ConflictFoundEventData data )
    {
        // Dumps every keyboard and mouse map before the decision, so the log shows the state being
        // conflicted with.
        DebugMapping();

        // Checked first, so a reserved key is refused for every action except the four cases
        // below.
        if ( ProhibitedKey( data.assignment.keyCode ))
        {
            // Each arrow may return only to its own movement axis and pole. LeftArrow on Move
            // Horizontal negative is replaced and accepted, while LeftArrow on Move Horizontal
            // positive falls through and is rejected.
            if ( data.assignment.keyCode == KeyCode.LeftArrow && data.assignment.action.descriptiveName == "Move Horizontal" && data.assignment.axisContribution == Rewired.Pole.Negative )
            {
                data.responseCallback( Rewired.InputMapper.ConflictResponse.Replace );
                Hide();
                return;
            }
            if ( data.assignment.keyCode == KeyCode.RightArrow && data.assignment.action.descriptiveName == "Move Horizontal" && data.assignment.axisContribution == Rewired.Pole.Positive )
            {
                data.responseCallback( Rewired.InputMapper.ConflictResponse.Replace );
                Hide();
                return;
            }
            if ( data.assignment.keyCode == KeyCode.UpArrow && data.assignment.action.descriptiveName == "Move Vertical" && data.assignment.axisContribution == Rewired.Pole.Positive )
            {
                data.responseCallback( Rewired.InputMapper.ConflictResponse.Replace );
                Hide();
                return;
            }
            if ( data.assignment.keyCode == KeyCode.DownArrow && data.assignment.action.descriptiveName == "Move Vertical" && data.assignment.axisContribution == Rewired.Pole.Negative )
            {
                data.responseCallback( Rewired.InputMapper.ConflictResponse.Replace );
                Hide();
                return;
            }

        
            // Any other use of a reserved key is refused, and the prompt stays open for another
            // try.
            ShowProhibitAction( data );

            return;
        }

        // Checked by the displayed element name; the left mouse button is refused only for the
        // actions ProhibitedActions lists.
        if ( data.assignment.elementDisplayName == "Left Mouse Button" && ProhibitedActions( data.assignment.action ))
        {
            ShowProhibitAction( data );
            return;
        }

        // Escape cancels instead of binding. The mappers are stopped, the caller is notified and
        // the prompt closes with the cancel sound.
        if ( data.assignment.keyCode == KeyCode.Escape )
		{
            data.responseCallback( Rewired.InputMapper.ConflictResponse.Cancel );
            inputMapper_keyboard.Stop();
            inputMapper_mouse.Stop();

            warningCompleteCallback();
            warningCompleteCallback = null;
            HideCancel();
            return;
        }

        // All other conflicts replace the existing assignment; the callback is not invoked in this
        // handler.
        data.responseCallback( Rewired.InputMapper.ConflictResponse.Replace );
        Hide();
    }

    int GetActionIdUI( string actionDescriptiveName )
    {
        int idx;
        // Maps a World action name to its UI counterpart's id. Paired directions share one axis
        // action, with Move Left and Move Right both giving UIHorizontal, and the new element's
        // pole decides which side.
        switch ( actionDescriptiveName )
        {
            case "Move Right":
                idx = Rewired.ReInput.mapping.GetActionId( "UIHorizontal" );
                return idx;
            case "Move Left":
                idx = Rewired.ReInput.mapping.GetActionId( "UIHorizontal" );
                return idx;
            case "Move Up":
                idx = Rewired.ReInput.mapping.GetActionId( "UIVertical" );
                return idx;
            case "Move Down":
                idx = Rewired.ReInput.mapping.GetActionId( "UIVertical" );
                return idx;
            case "Interact":
                idx = Rewired.ReInput.mapping.GetActionId( "UISubmit" );
                return idx;
            case "ToggleInventory":
                idx = Rewired.ReInput.mapping.GetActionId( "UIExit" );
                return idx;
            case "Sort":
                idx = Rewired.ReInput.mapping.GetActionId( "UISort" );
                return idx;
            case "Swap Character":
                idx = Rewired.ReInput.mapping.GetActionId( "UISwap" );
                return idx;
            case "Spell1":
                idx = Rewired.ReInput.mapping.GetActionId( "UISpell1" );
                return idx;
            case "Spell2":
                idx = Rewired.ReInput.mapping.GetActionId( "UISpell2" );
                return idx;
            case "Spell3":
                idx = Rewired.ReInput.mapping.GetActionId( "UISpell3" );
                return idx;
            case "Spell4":
                idx = Rewired.ReInput.mapping.GetActionId( "UISpell4" );
                return idx;
            case "TopLeft":
                idx = Rewired.ReInput.mapping.GetActionId( "UITopLeft" );
                return idx;
            case "TopRight":
                idx = Rewired.ReInput.mapping.GetActionId( "UITopRight" );
                return idx;
            case "BottomLeft":
                idx = Rewired.ReInput.mapping.GetActionId( "UIBottomLeft" );
                return idx;
            case "BottomRight":
                idx = Rewired.ReInput.mapping.GetActionId( "UIBottomRight" );
                return idx;
        }

        // -1 marks a World action with no UI counterpart.
        return -1;
    }

    void DebugMapping()
    {
        // Logs every button element of controller 0's keyboard and mouse maps, grouped by category
        // id.
        var keyboardMaps = player.controllers.maps.GetMaps( Rewired.ControllerType.Keyboard, 0 );
        foreach (Rewired.ControllerMap kbCM in keyboardMaps )
        {
            Debug.LogFormat( "Keyboard map {0}:", kbCM.categoryId );
            for ( int i = 0; i < kbCM.buttonMapCount; i++ )
            {
                Rewired.ActionElementMap aem = kbCM.GetButtonMap( i );
                Debug.LogFormat( "   {0}, {1}", aem.actionDescriptiveName, aem.elementIdentifierName );
            }
        }

        var mouseMaps = player.controllers.maps.GetMaps( Rewired.ControllerType.Mouse, 0 );
        foreach (Rewired.ControllerMap mCM in mouseMaps )
        {
            Debug.LogFormat( "Mouse map {0}:", mCM.categoryId );
            for ( int i = 0; i < mCM.buttonMapCount; i++ )
            {
                Rewired.ActionElementMap aem = mCM.GetButtonMap( i );
                Debug.LogFormat( "   {0}, {1}", aem.actionDescriptiveName, aem.elementIdentifierName );
            }
        }

    }

    
}
