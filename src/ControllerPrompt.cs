/*
 * Shows a modal box that either waits for a button press to hand a controller to player 1 or shows
 * a warning until it is dismissed. ShowAssignmentPrompt and ShowControllerWarning store a
 * callback, fade the canvas in and pop the message box in; only when that scale tween ends does
 * the matching coroutine start polling the Rewired system player each frame. Both coroutines
 * enable the system player's maps in one category, wrap the wait in ControllerManager's
 * StartAssignment and EndAssignment, turn every system player map off when they stop, and report
 * through the stored callback. Neither path hides the box; Hide fades it out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sigtrap.Relays;
using DG.Tweening;
using TMPro;
using Gardaro.Localization;
using Rewired;

public class ControllerPrompt : MonoBehaviour
{
    /// <summary>
    /// Map category and action ids that are polled on the system player while waiting for input.
    /// </summary>
    private const int MapCategoryId = 2;
    private const int SubmitActionId = 14;
    private const int CancelActionId = 15;

	[SerializeField] private Canvas canvas;
	[SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private Transform messageBoxTransform;
    [SerializeField] private TextMeshProUGUI messageBoxText;
	[SerializeField] private ButtonHint submitButtonHint;
    [SerializeField] private BackButton backButton;
    [SerializeField] private StaticAnimation arrowAnimation;
  
    /// <summary>
    /// Set by ShowAssignmentPrompt. Assign calls it with true and clears it; CancelAssignment calls
    /// it with false when one is set.
    /// </summary>
    private Action<bool> assignmentCompleteCallback;
    private Action warningCompleteCallback;

    private int assigningPlayer = 1; // The player we're assigning the controller to

    public Relay OnAssignmentStart = new Relay();
    public Relay OnAssignmentEnd = new Relay();
    public Relay OnAssignmentCancel = new Relay();
  
    private void Awake()
    {
        // Starts hidden (transparent, canvas off, box scaled to zero), the same state that Hide
        // returns to.
        canvasGroup.alpha = 0;
		canvas.enabled = false;
        messageBoxTransform.localScale = Vector3.zero;
    }

    /// <summary>
    /// CancelAssignment invokes assignmentCompleteCallback only when one is set, so a back submit
    /// while no assignment prompt is active does not throw.
    /// </summary>
    private void OnEnable()
    {
        // The listener is tied to OnEnable and OnDisable, so a disabled prompt stops reacting to
        // the back button.
        backButton.OnMenuItemSubmit.AddListener(CancelAssignment);
    }

    private void OnDisable()
    {
        backButton.OnMenuItemSubmit.RemoveListener(CancelAssignment);
    }

    private void StartAssignment()
    {
        // Called only after the pop-in tween ends, so polling never starts while the box is still
        // scaling up.
        ControllerManager.Instance.StartAssignment();

		// Start listening for controller button presses on any controller
		StartCoroutine(GetInput());
    }

    private void Assign()
    {
        // Get the controller that generated the button press
        Player systemPlayer = ReInput.players.GetSystemPlayer();
        // The system player's last active controller is taken as the device whose press ended the
        // wait, and it is given to assigningPlayer.
        Controller assignedController = systemPlayer.controllers.GetLastActiveController();

        Player player = ReInput.players.GetPlayer(assigningPlayer);
        ControllerManager.Instance.AssignControllerToPlayer(player, assignedController);

        // EndAssignment runs before the callback, so the callback sees assignment mode already
        // ended.
        ControllerManager.Instance.EndAssignment();
        assignmentCompleteCallback(true);
        assignmentCompleteCallback = null;
        
        StopAllCoroutines();
    }

    private void CancelAssignment()
    {
        ControllerManager.Instance.EndAssignment();
        assignmentCompleteCallback?.Invoke(false);
        StopAllCoroutines();
    }

    // Tries to get which controller generated an action
    private Controller GetControllerGeneratingAction(int actionId)
    {
        Player systemPlayer = ReInput.players.GetSystemPlayer();
        // Returns the controller of the first current source of the action that is a keyboard,
        // mouse or joystick, or null when there is no such source.
        var actionSources = systemPlayer.GetCurrentInputSources(actionId);

        foreach (var actionSource in actionSources)
        {
            if (actionSource.controllerType == ControllerType.Keyboard || actionSource.controllerType == ControllerType.Mouse) return actionSource.controller;

            if (actionSource.controllerType == ControllerType.Joystick)
            {
                return actionSource.controller;
            }
        }

        return null;
    }

    private IEnumerator GetInput()
    {
        Debug.Log("Start listening for button presses...");

        Rewired.Player systemPlayer = ReInput.players.GetSystemPlayer();
		// Enables the category's maps on the system player so its buttons can be polled.
		systemPlayer.controllers.maps.SetMapsEnabled(true, MapCategoryId);
  
        // Repeat until we get a controller button press
		while (true)
		{
			// check if cancel button is being pressed
            if (systemPlayer.GetButtonDown( CancelActionId ) )
            {
                Debug.Log("ControllerPrompt::Cancel" );
                CancelAssignment();
                break;
            }

			// assign
			var platform = Contexts.sharedInstance.config.platform.value;
			// Cancel is checked first each frame, so a frame that has both a cancel press and
			// another press cancels. On desktop, any system player button assigns; on other
			// platforms only the submit action does.
			if( platform == Platform.Windows || platform == Platform.MacOS )
			{
				// PC
				// waiting for any button down on PC
				if( systemPlayer.GetAnyButtonDown() )
				{
					Debug.Log("ControllerPrompt::AnyButtonDown");
                    Assign();
                    break;
				}
			}else{
				// Console
				// waiting for the submit button
				if( systemPlayer.GetButtonDown( SubmitActionId ) )
				{
                    Assign();
                    break;
				}
			}
			
			yield return null;
		}

		// Reached after either break, this turns off every system player map, not just the
		// category enabled above.
		systemPlayer.controllers.maps.SetAllMapsEnabled(false);
	}

	// public methods ==========================================================

    public void ShowAssignmentPrompt(Action<bool> onCompleteCallback)
    {
        this.assignmentCompleteCallback = onCompleteCallback;
		canvas.enabled = true;
        // Killing the group's tweens stops a running fade-out from Hide, whose OnComplete would
        // otherwise turn the canvas off after this fade-in starts.
        DOTween.Kill(canvasGroup);
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(true);
        arrowAnimation.StartAnimation();

        ShowPrompt();
    }

    public void ShowControllerWarning(string message, Action onCompleteCallback)
    {
        this.warningCompleteCallback = onCompleteCallback;
        canvas.enabled = true;
        DOTween.Kill(canvasGroup);
        canvasGroup.DOFade(1f, 0.25f).SetUpdate(true);
        arrowAnimation.StartAnimation();

        // A warning is dismissed by submit, cancel or a left click, so the submit hint is hidden.
        submitButtonHint.Hide();

        ShowMessage(message);
    }

    public void Hide()
    {
        // The canvas is turned off and alpha and scale reset only after the fade-out ends, while
        // the arrow stops at once.
        canvasGroup.DOFade(0f, 0.25f).SetUpdate(true)
                   .OnComplete(() =>
		{
			canvas.enabled = false;
			canvasGroup.alpha = 0f;
			messageBoxTransform.localScale = Vector3.zero;
		});

        arrowAnimation.EndAnimation();
	}

    private void ShowPrompt()
    {
        var platform = Contexts.sharedInstance.config.platform.value;
        // Desktop asks for any button and hides the submit hint; other platforms ask for submit
        // and show it, which matches what GetInput waits for.
        if( platform == Platform.Windows || platform == Platform.MacOS )
        {
            messageBoxText.Translate("Script/COOP_ASSIGNMENT_PC");
            submitButtonHint.Hide();
        }else{
            messageBoxText.Translate("Script/COOP_ASSIGNMENT_CONSOLE_FORMAT");
            submitButtonHint.Show();
        }

        // The scale is reset to zero and older scale tweens are killed, so the box always pops in
        // from nothing.
        messageBoxTransform.localScale = Vector3.zero;
        DOTween.Kill(messageBoxTransform);
        messageBoxTransform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetUpdate(true)
                           .OnComplete(() =>
        {
            StartAssignment();
        });

		backButton.UpdateView();
		// The back button is shown so the user can cancel the assignment through CancelAssignment.
		backButton.gameObject.SetActive(true);

		Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX );
    }

    private void ShowMessage(string message)
    {
        messageBoxText.SetTranslatedText(message);

        messageBoxTransform.localScale = Vector3.zero;
        DOTween.Kill(messageBoxTransform);
        messageBoxTransform.DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetUpdate(true)
                           .OnComplete(() =>
        {
            StartCoroutine(GetInputForMessage());
        });

        backButton.UpdateView();
        // Warnings hide the back button, since their wait ends on submit, cancel or a left click.
        backButton.gameObject.SetActive(false);

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);
    }

    private IEnumerator GetInputForMessage()
    {
        // Assignment mode is entered for the warning wait too, although no controller is assigned
        // here.
        ControllerManager.Instance.StartAssignment();

        Player systemPlayer = ReInput.players.GetSystemPlayer();
        systemPlayer.controllers.maps.SetMapsEnabled(true, MapCategoryId);

        while (true)
        {
            if (systemPlayer.GetButtonDown(SubmitActionId))
            {
                break;
            }

            if (systemPlayer.GetButtonDown(CancelActionId))
				break;
			
			// The left click is read through Unity's legacy Input, outside Rewired.
			if ( Input.GetMouseButtonDown(0) ) // left mouse button pressed
				break;

            yield return null;
        }
        systemPlayer.controllers.maps.SetAllMapsEnabled(false);

        ControllerManager.Instance.EndAssignment();
        // The warning callback runs once and is then cleared; the box stays up until Hide is
        // called.
        warningCompleteCallback();
        warningCompleteCallback = null;

        StopAllCoroutines();
    }
}
