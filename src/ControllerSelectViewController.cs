/*
 * Runs a controller-selection screen where each press of a submit action claims the next free
 * player slot for the device that pressed it. Every joystick is first moved onto Rewired's system
 * player with the UI map category loaded, so Update reads the submit press from that one player.
 * When submit is pressed, the keyboard and mouse, or the joystick, that produced the press goes to
 * the first Rewired player whose widget is still None, and that widget is updated.
 * assignedJoysticks links assignment and OnControllerConnected. Widget index and Rewired player id
 * are used interchangeably, so the widget list order must match player ids.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Serialization;
using DG.Tweening;
using Rewired;

public class ControllerSelectViewController : MonoBehaviour
{
	/// <summary>
	/// Action id polled on the system player each frame, and also used to ask which devices
	/// produced the press.
	/// </summary>
	private const int SubmitActionId = 14;
	/// <summary>
	/// Map category id loaded and enabled for system-player joysticks and for each newly claimed
	/// player.
	/// </summary>
	private const int UICategoryId = 2;

	[SerializeField] Canvas canvas;
	[SerializeField] CanvasGroup canvasGroup;
	[SerializeField] Button closeButton;

	[SerializeField] List<ControllerSelectWidget> controllerSelectWidgets;

    /// <summary>
    /// Ids of joysticks handed to a game player; OnControllerConnected checks this so a reconnect
    /// does not move a claimed joystick back to the system player.
    /// </summary>
    private List<int> assignedJoysticks;

    [UnityEngine.SerializeField] public int maxPlayers = 2;

	/// <summary>
	/// On Switch, Xbox One and PS4 the close button is hidden; elsewhere a click listener is
	/// attached, which TearDown removes, so the two calls should be paired.
	/// </summary>
	public void Initialize (int maxPlayers){
		// consoleはclose-buttonが不要
		var platform = Contexts.sharedInstance.config.platform.value;
		if(platform == Platform.Switch || platform == Platform.XboxOne || platform == Platform.PS4 ){
			closeButton.gameObject.SetActive(false);
		}else{
            closeButton.OnPointerClickAsRelay().AddListener(closeButton_OnPointerClick);
		}
	}

	public void TearDown(){
		// consoleはclose-buttonが不要
		var platform = Contexts.sharedInstance.config.platform.value;
		if(platform == Platform.Switch || platform == Platform.XboxOne || platform == Platform.PS4 ){
			closeButton.gameObject.SetActive(false);
		}else{
            closeButton.OnPointerClickAsRelay().RemoveListener(closeButton_OnPointerClick);
		}

	}

    [Sirenix.OdinInspector.Button]
	public void Show ()
	{
		canvas.enabled = true;
		// SetUpdate(true) runs the tween on unscaled time, so the fade still plays while
		// Time.timeScale is 0.
		canvasGroup.DOFade(1f, 0.25f)
            .SetUpdate(true)
		    .OnComplete(() => {});

		// Showing starts a fresh round: joysticks are taken back from game players, and every
		// widget is reset to None so all slots are free again.
		AssignAllJoysticksToSystemPlayer(true);

		foreach(var selectWidget in controllerSelectWidgets) {
			selectWidget.SetControllerType(ControllerSelectControllerType.None);
			selectWidget.UpdateView();
		}
	}

    [Sirenix.OdinInspector.Button]
	public void Hide ()
	{
        canvasGroup
            .DOFade(0f, 0.25f)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                // The canvas is disabled only after the fade ends, so the fade-out stays visible.
                canvas.enabled = false;
            });
	}

    private void Update()
    {
        // System Controllerでグループ扱いのプレイヤー振り当てを行う
        var systemPlayer = ReInput.players.GetSystemPlayer();            
        // GetButtonDown is true only on the frame of the press, so holding the button claims one
        // slot, not one per frame.
        if (systemPlayer.GetButtonDown(SubmitActionId))
        {
            AssignNextPlayer();
        }
    }

    void closeButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Only left clicks close the screen.
        if (pointerEventData.button != PointerEventData.InputButton.Left) return;

        Close();
    }

    void Close()
    {
        Hide();
    }

    void UpdateView()
    {
        foreach (var selectWidget in controllerSelectWidgets)
        {
            selectWidget.UpdateView();
        }
    }

    void Awake ()
    {
        // 同期はここ
        assignedJoysticks = new List<int>();

        // ControllerConnectedEvent is static, so it is unsubscribed in OnDestroy to stop calls
        // into a destroyed object.
        ReInput.ControllerConnectedEvent += OnControllerConnected;
    }

    void Start()
    {
        // Start gathers the joysticks present at startup; later connections arrive through
        // OnControllerConnected.
        AssignAllJoysticksToSystemPlayer(true);
    }

    void OnDestroy()
    {
        ReInput.ControllerConnectedEvent -= OnControllerConnected;
    }

	void OnControllerConnected (ControllerStatusChangedEventArgs args) {
        Debug.Log("ControllerSelect::OnControllerConnected");

        // Only joysticks are moved to the system player; keyboard and mouse connections are
        // ignored here.
        if(args.controllerType != ControllerType.Joystick)
            return;

        if(assignedJoysticks.Contains(args.controllerId))
            return;

        // system-player専用として割り当てて利用する
        // これで、GetButtonなどはすべて system-player でのみ取得できる
        var systemPlayer = ReInput.players.GetSystemPlayer();
        // removeFromOtherPlayers takes the joystick off any game player, so its input reaches only
        // the system player.
        systemPlayer.controllers.AddController(args.controllerType, args.controllerId, removeFromOtherPlayers: true);
        systemPlayer.controllers.maps.LoadMap(ControllerType.Joystick, args.controllerId, UICategoryId, 0);
        systemPlayer.controllers.maps.SetMapsEnabled(true, UICategoryId);
    }

    void AssignAllJoysticksToSystemPlayer (bool removeFromOtherPlayers)
    {
        Debug.Log("ControllerSelect::AssignAllJoysticksToSystemPlayer");
        var systemPlayer = ReInput.players.GetSystemPlayer();

        // Both callers pass true, so each joystick is removed from game players before the UI
        // category map is loaded for it.
        foreach (var j in ReInput.controllers.Joysticks)
        {
            systemPlayer.controllers.AddController(j, removeFromOtherPlayers);
            systemPlayer.controllers.maps.LoadMap(ControllerType.Joystick, j.id, UICategoryId, 0);
        }

        systemPlayer.controllers.maps.SetMapsEnabled(true, UICategoryId);
    }

    void AssignNextPlayer()
    {
        Debug.Log("ControllerSelect::AssignNextPlayer");
        // When every widget is claimed this returns the widget count, so no player is assigned
        // then.
        int nextPlayerId = GetNextGamePlayerId();
        // Example: with widgets [Gamepad, None], the next id is 1; with [Gamepad, Gamepad], it is
        // 2, which equals Count, so nothing is assigned.
        if (nextPlayerId >= this.controllerSelectWidgets.Count)
            return;

        var nextPlayer = ReInput.players.GetPlayer(nextPlayerId);

        var systemPlayer = ReInput.players.GetSystemPlayer();
        IList<InputActionSourceData> sources = systemPlayer.GetCurrentInputSources(SubmitActionId);
        foreach (var source in sources)
        {
            if (source.controllerType == ControllerType.Keyboard || source.controllerType == ControllerType.Mouse)
            {
                AssignKeyboardAndMouseToPlayer(nextPlayer);
                break;
            }

            if (source.controllerType == ControllerType.Joystick)
            {
                AssignJoystickToPlayer(nextPlayer, source.controller as Joystick);
                break;
            }
        }

        nextPlayer.controllers.maps.SetMapsEnabled(true, UICategoryId);
 	}

    private void AssignKeyboardAndMouseToPlayer(Player player)
    {
        Debug.Log("ControllerSelect::AssignKeyboardAndMouseToPlayer");
        player.controllers.hasKeyboard = true;
        player.controllers.hasMouse = true;
        player.controllers.maps.LoadMap(ControllerType.Keyboard, 0, /*layout*/UICategoryId, 0, true);
        player.controllers.maps.LoadMap(ControllerType.Mouse, 0, /*layout*/UICategoryId, 0, true);
        player.controllers.excludeFromControllerAutoAssignment = true; // don't auto-assign Joysticks later
        Debug.Log("Assigned Keyboard/Mouse to Player " + player.name);

        // The player id is used as a widget index; the Count check in AssignNextPlayer keeps it in
        // range.
        var widget = this.controllerSelectWidgets[player.id];
        widget.SetControllerType(ControllerSelectControllerType.KeyboardAndMouse);
        widget.UpdateView();
    }

    private void AssignJoystickToPlayer(Player player, Joystick joystick)
    {
        Debug.Log("ControllerSelect::AssignJoystickToPlayer");
        // Passing true removes the joystick from the system player, so later submit presses on
        // this pad no longer reach Update and cannot claim a second slot.
        player.controllers.AddController(joystick, true);
        assignedJoysticks.Add(joystick.id);
        Debug.Log("Assigned " + joystick.name + " to Player " + player.name);

        var widget = this.controllerSelectWidgets[player.id];
        widget.SetControllerType(ControllerSelectControllerType.Gamepad);
        widget.UpdateView();
    }

	/// <summary>
	/// Linear scan for the first widget still set to None; returns Count when every slot is taken.
	/// </summary>
	private int GetNextGamePlayerId() {
        for (int i = 0; i < this.controllerSelectWidgets.Count; i++)
        {
            if (this.controllerSelectWidgets[i].controllerType == ControllerSelectControllerType.None)
                return i;
        }
        return this.controllerSelectWidgets.Count;
	}
}
