/*
 * Keeps a list of supported joysticks and moves joysticks and the keyboard/mouse pair between
 * Rewired players. A joystick counts as supported unless its hardware type GUID matches one of
 * excludeControllers. Start builds that list, and Rewired's connect and disconnect events keep it
 * current, each of them dispatching OnControllerCountChanged. Assignment runs in a fixed order:
 * StartAssignment parks every controller on the system player, AssignControllerToPlayer hands
 * chosen controllers out, and EndAssignment gives whatever player 1 did not take to player 0. When
 * assignment or connections change, the current input state is written back through
 * ReplaceInputState.
 */
using Rewired;
using Rewired.Data.Mapping;
using Sigtrap.Relays;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
///C# ControllerManager class
/// </summary>
public class ControllerManager : SingletonMonoBehaviour<ControllerManager>
{
    /// <summary>
    /// A joystick whose hardware type GUID equals the Guid of any map here is left out of
    /// supportedJoysticks, so it is neither counted nor auto-assigned when it connects.
    /// </summary>
    [SerializeField] private List<HardwareJoystickMap> excludeControllers;
    [SerializeField] private ControllerPrompt controllerPrompt;

    public Relay<string> OnControllerConnected = new Relay<string>();
    public Relay<string> OnControllerDisconnected = new Relay<string>();
    /// <summary>
    /// Dispatched with the result of GetControllerCount after each supported joystick connects and
    /// after any controller disconnects.
    /// </summary>
    public Relay<int> OnControllerCountChanged = new Relay<int>();

    /// <summary>
    /// Holds Rewired joystick ids. Start and the connect handler fill it, and the disconnect
    /// handler removes from it.
    /// </summary>
    private List<int> supportedJoysticks = new List<int>();

    /// <summary>
    /// The prompt reports true for a finished assignment and false for a cancel. The caller's
    /// callback runs first, while the prompt is still shown. Then the prompt hides and the matching
    /// success or cancel SFX from InventoryConfig plays.
    /// </summary>
    public void ShowControllerAssignmentInterface(Action<bool> onCompleteCallback)
    {
        controllerPrompt.ShowAssignmentPrompt((success) =>
        {
            onCompleteCallback( success );
            controllerPrompt.Hide();

            if ( success )
            {
                Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.controllerPromptSettings.assignmentSuccessSFX );
            }
            else
            {
                Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.controllerPromptSettings.assignmentCancelSFX );
            }
        } );
    }

    /// <summary>
    /// The caller's callback runs before the prompt is hidden.
    /// </summary>
    public void ShowControllerWarning(string message, Action onCompleteCallback)
    {
        controllerPrompt.ShowControllerWarning(message, () =>
        {
            onCompleteCallback();
            controllerPrompt.Hide();
        });
    }

    /// <summary>
    /// Moves every joystick and the keyboard/mouse onto the system player, so no regular player
    /// holds a controller when hand-out begins.
    /// </summary>
    public void StartAssignment()
    {
        ResetAssignment();
    }

    /// <summary>
    /// Keyboard and mouse are handled as one unit, so either type gives the player both. A joystick
    /// is taken away from any other player first. Other controller types are ignored.
    /// </summary>
    public void AssignControllerToPlayer(Player player, Controller controller)
    {
        if ( controller.type == ControllerType.Keyboard || controller.type == ControllerType.Mouse )
        {
            AssignKBMToPlayer( player, true );
        }
        else if ( controller.type == ControllerType.Joystick )
        {
            AssignJoystickToPlayer( player, controller as Joystick, true );
        }
    }

    /// <summary>
    /// Players are fetched by id: 0 is P1 and 1 is P2.
    /// </summary>
    public void EndAssignment()
    {
        Player p2Player = ReInput.players.GetPlayer( 1 );
        Player p1Player = ReInput.players.GetPlayer( 0 );

        // Assign all remaining joysrticks to P1
        foreach ( int id in supportedJoysticks )
        {
            Joystick joystick = ReInput.controllers.GetController<Joystick>( id );
            // Joysticks P2 picked stay with P2, and the rest move to P1. Example: supported ids 3,
            // 4 and 5 with P2 holding 4 leaves 4 on P2 and gives 3 and 5 to P1. Excluded joysticks
            // are not in the list, so they stay on the system player.
            bool contains = p2Player.controllers.Joysticks.Contains( joystick );
            if ( !contains )
            {
                AssignJoystickToPlayer( p1Player, joystick, true );
            }
        }

        // If P2 has neither keyboard nor mouse, P1 gets both; otherwise both stay with P2.
        bool p2hasKBM = p2Player.controllers.hasKeyboard || p2Player.controllers.hasMouse;
        if ( !p2hasKBM )
        {
            AssignKBMToPlayer( p1Player, true );
        }

        // Writes the current input state back unchanged, which raises a replace so anything
        // reacting to that state runs again with the new assignment.
        Contexts.sharedInstance.input.ReplaceInputState(Contexts.sharedInstance.input.inputState.value);
    }

    /// <summary>
    /// Joysticks already attached at startup are filtered here, because the events subscribed below
    /// only report later connects.
    /// </summary>
    private void Start()
    {
        foreach ( Joystick j in ReInput.controllers.Joysticks )
        {
            bool found = excludeControllers.Exists((map) => { return map.Guid.Equals( j.hardwareTypeGuid ); });
            if ( !found )
            {
                supportedJoysticks.Add( j.id );
            }
        }

        ReInput.ControllerConnectedEvent += ReInput_OnControllerConnected;
        ReInput.ControllerDisconnectedEvent += ReInput_OnControllerDisconnected;

        controllerPrompt.gameObject.SetActive( true );
    }

    private void ReInput_OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log( "A controller was connected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType );

        // Keyboard and mouse connects are only logged.
        if ( args.controllerType != ControllerType.Joystick )
        {
            return;
        }

        bool found = excludeControllers.Exists((map) => { return map.Guid.Equals( args.controller.hardwareTypeGuid ); });
        if ( found )
        {
            return;
        }

        supportedJoysticks.Add( args.controllerId );
        // Rewired's own auto-assignment picks which player gets the new joystick.
        ReInput.controllers.AutoAssignJoystick( args.controller as Joystick );

        OnControllerCountChanged.Dispatch(GetControllerCount());

        Contexts.sharedInstance.input.ReplaceInputState(Contexts.sharedInstance.input.inputState.value);

        // Other stuff
        if ( Contexts.sharedInstance.config.platform.value == Platform.Switch )
        {
            // On Switch, the applet is told that a controller of this name was added; the
            // disconnect handler passes false instead.
            ControllerSupportApplet.Instance.CheckHandheldController( args.name, true );
        }

    }

    private void ReInput_OnControllerDisconnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log( "A controller is being disconnected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType );

        // Runs for every controller type. Removing an id that is not in the list changes nothing,
        // but the count is still dispatched.
        supportedJoysticks.Remove( args.controllerId );
        OnControllerCountChanged.Dispatch(GetControllerCount());

        if ( Contexts.sharedInstance.config.platform.value == Platform.Switch )
        {
            ControllerSupportApplet.Instance.CheckHandheldController( args.name, false );
        }
    }

    private void AssignJoystickToPlayer(Player player, Joystick joystick, bool removeFromOtherPlayers)
    {
        UnityEngine.Debug.Log( "[GA_DEBUG]:ControllerManager::AssignJoystickToPlayer(player.id=" + player.id + ")" );
        // Passing true detaches the joystick from every other player before adding it.
        player.controllers.AddController( joystick, removeFromOtherPlayers );
        UnityEngine.Debug.Log( "[GA_DEBUG]:Assigned " + joystick.name + " to Player " + player.name );
    }

    /// <summary>
    /// Keyboard and mouse always move as a pair. With removeFromOtherPlayers, both flags are first
    /// cleared on each player in ReInput.players.Players and then set on the target.
    /// </summary>
    private void AssignKBMToPlayer(Player player, bool removeFromOtherPlayers)
    {
        if ( removeFromOtherPlayers )
        {
            foreach ( Player p in ReInput.players.Players )
            {
                p.controllers.hasKeyboard = p.controllers.hasMouse = false;
            }
        }
        player.controllers.hasKeyboard = player.controllers.hasMouse = true;
    }

    private void ResetAssignment()
    {
        Player systemPlayer = ReInput.players.GetSystemPlayer();

        // Re-assign all joysticks to system player
        foreach ( Joystick j in ReInput.controllers.Joysticks )
        {
            // Every attached joystick is moved, excluded ones included.
            AssignJoystickToPlayer( systemPlayer, j, true );
        }

        // Re-assign the keyboard mouse to system player
        foreach ( Player p in ReInput.players.GetPlayers( true ) )
        {
            // GetPlayers(true) includes the system player, so its flags are cleared here too
            // before being set again below.
            p.controllers.hasKeyboard = p.controllers.hasMouse = false;
        }
        systemPlayer.controllers.hasKeyboard = systemPlayer.controllers.hasMouse = true;
    }

    private bool IsSupportedJoystick(Joystick joystick)
    {
        return supportedJoysticks.Contains( joystick.id );
    }

    /// <summary>
    /// Counts supported joysticks plus one if the keyboard is enabled; the mouse is not counted.
    /// Example: two supported pads and an enabled keyboard give 3.
    /// </summary>
    public int GetControllerCount()
    {
        int joystickCount = supportedJoysticks.Count;
        int keyboardCount = ReInput.controllers.Keyboard.enabled ? 1 : 0;
        return joystickCount + keyboardCount;
    }

    /// <summary>
    /// Logs each attached joystick, then each player's joysticks with their maps and bound actions.
    /// A joystick counts as recognized when its hardware type GUID is not empty.
    /// </summary>
    private void LogDebugInformation()
    {
        Debug.Log( "Rewired found " + ReInput.controllers.joystickCount + " joysticks attached." );

        for ( int i = 0; i < ReInput.controllers.joystickCount; i++ )
        {
            Joystick joystick = ReInput.controllers.Joysticks[i];
            Debug.Log( "[" + i + "] Joystick: " + joystick.name +
                "\nHardware Name: " + joystick.hardwareName +
                "\nHardware Identifier: " + joystick.hardwareIdentifier +
                "\nIs Recognized: " + ( joystick.hardwareTypeGuid != Guid.Empty ? "Yes" : "No" ) +
                "\nIs Assigned: " + ( ReInput.controllers.IsControllerAssigned( joystick.type, joystick ) ? "Yes" : "No" ) );
        }

        foreach ( Player p in ReInput.players.Players )
        {
            Debug.Log( "PlayerId = " + p.id + " is assigned " + p.controllers.joystickCount + " joysticks." );

            foreach ( Joystick j in p.controllers.Joysticks )
            {
                Debug.Log( "Joystick: " + j.name + "\nIs Recognized: " + ( j.hardwareTypeGuid != Guid.Empty ? "Yes" : "No" ) );

                foreach ( ControllerMap cm in p.controllers.maps.GetMaps( j.type, j.id ) )
                {
                    Debug.Log( "Controller Map:\nCategory = " + ReInput.mapping.GetMapCategory( cm.categoryId ).name +
                        "\nLayout = " + ReInput.mapping.GetJoystickLayout( cm.layoutId ).name +
                        "\nenabled = " + cm.enabled );

                    foreach ( ActionElementMap aem in cm.GetElementMaps() )
                    {
                        InputAction action = ReInput.mapping.GetAction( aem.actionId );
                        // Bindings whose action id resolves to no action are skipped.
                        if ( action == null )
                        {
                            continue;
                        }
                        Debug.Log( "Action \"" + action.name + "\" is bound to \"" + aem.elementIdentifierName + "\"" );
                    }
                }
            }
        }
    }
}
