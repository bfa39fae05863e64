/*
 * Drives a controller test scene. Awake writes the game config, platform and console input type
 * into the shared contexts, before any Start reads them. Start wires buttons for solo or co-op
 * assignment through ControllerManager, for flipping which player cqDebug shows, and for turning
 * map categories on or off for each player. Results are logged into a text label.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;

public class MFiTest : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI output;
    [SerializeField] private Button playSoloButton;
    [SerializeField] private Button playCoopButton;
    [SerializeField] private Button clearOutputButton;

    [SerializeField] private CatQuestDebug cqDebug;
    [SerializeField] private Button debugPlayerButton;
    [SerializeField] private Button setMapsEnabledWorldButton;
    [SerializeField] private Button setMapsEnabledUIButton;
    [SerializeField] private Button disableAllMapsButton;

    [SerializeField] private GameConfigData config;
    [SerializeField] private Platform platform;

    private StringBuilder sb = new StringBuilder();

    void Awake()
    {
        Contexts.sharedInstance.config.SetGameConfig( config );
        Contexts.sharedInstance.config.SetPlatform( platform );
        Contexts.sharedInstance.input.SetInputSystemType( InputSystemType.Console );
    }

    void Start()
    {
        ClearOutput();

        // Reading Instance here also finds or creates the ControllerManager before any button is
        // used.
        var controllerCount = ControllerManager.Instance.GetControllerCount();

        playSoloButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            Log( "Play Solo" );
            Log( "Assigning all controllers to P1..." );

            // All Joysticks to P1
            ControllerManager.Instance.StartAssignment();
            // Called right after StartAssignment, so no player holds anything yet. As a result,
            // every supported joystick and the keyboard/mouse go to player 0.
            ControllerManager.Instance.EndAssignment();

            Log( "Controller assignment complete." );
        });

        playCoopButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            Log( "Play Coop" );
            Log( "Start controller assignment..." );

            ControllerManager.Instance.ShowControllerAssignmentInterface((success) =>
            {
                if ( success )
                {
                    Log( "Controller assignment complete." );
                }
                else
                {
                    Log( "Controller assignment cancelled." );
                }
            });
        });

        clearOutputButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            ClearOutput();
        });

        debugPlayerButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            // Subtracting from 1 flips 0 and 1. The log adds 1, so id 0 shows as "Player 1" and id
            // 1 as "Player 2".
            cqDebug.playerId = 1 - cqDebug.playerId;
            LogFormat( "Now showing debug information for Player {0}", cqDebug.playerId + 1 );
        });

        setMapsEnabledWorldButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            foreach ( Player p in ReInput.players.GetPlayers() )
            {
                // Enables the World map category for every non-system player; the UI button does
                // the same for the UI category.
                p.controllers.maps.SetMapsEnabled( true, RewiredConsts.Category.World );
            } 
        });

        setMapsEnabledUIButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            foreach ( Player p in ReInput.players.GetPlayers() )
            {
                p.controllers.maps.SetMapsEnabled( true, RewiredConsts.Category.UI );
            }
        });

        disableAllMapsButton.OnPointerClickAsRelay().AddListener((_) =>
        {
            foreach ( Player p in ReInput.players.GetPlayers() )
            {
                // Turns off every map category for each player, not just World and UI.
                p.controllers.maps.SetAllMapsEnabled( false );
            }
        });
    }

    /// <summary>
    /// Unlike the debug console, these writes do not force a canvas update or scroll.
    /// </summary>
    private void ClearOutput()
    {
        sb.Length = 0;
        output.SetText( sb );
    }

    private void Log(object line)
    {
        sb.AppendLine( line.ToString() );
        output.SetText( sb );
    }

    private void LogFormat(string format, params object[] args)
    {
        sb.AppendLine( string.Format( format, args ) );
        output.SetText( sb );
    }
}
