/*
 * Runs the title screen: Start reads the shared audio and input contexts, plays the idle
 * animation, hands StartGame to the menu as its start callback, switches input to the UI state and
 * starts title music unless a one-shot suppress flag is set. While the menu is hidden, Update
 * polls for any controller button or pointer press and then calls ShowMenu, which plays the move
 * animation and shows the menu. Menu activation and the cursor wait for the canvas animation
 * event. StartGame runs at most once, disables this component and changes scene to either the
 * intro or the overworld.
 */
using System;
using UnityEngine;
using TMPro;
using DG.Tweening;
using Rewired;
using CatQuest.Data;
using Gardaro.Localization;

public class TitleScene : MonoBehaviour, IAnyInputSystemTypeListener
{
    [Header("[ Overworld ]")]
    [SerializeField] private SceneData sceneData;
    [SerializeField] private CameraTransitionData transitionData;
    [Header("[ Intro ]")]
    [SerializeField] private SceneData introSceneData;
    [SerializeField] private CameraTransitionData introTransitionData;
    [Header("[ Title ]")]
    [SerializeField] private SoundData bgm;
    [SerializeField] private SoundData startSFX;
    [SerializeField] private Animator animator;
    [SerializeField] private TitleSceneCanvasAnimator canvasAnimator;
    [SerializeField] private TextMeshProUGUI pressAnyButtonText;
	private bool started;
	private bool menuShown;
	private AudioContext audioContext;
	private InputContext inputContext;
    /// <summary>
    /// Hashed once per instance so each Animator.Play call takes an int instead of hashing the
    /// state name again.
    /// </summary>
    private int titleIdleHash = Animator.StringToHash("title_idle");
    private int titleMoveHash = Animator.StringToHash("title_move");
    [Header("[ Menu ]")]
    [SerializeField] private TitleSceneMenuViewController menu;
    [Header("[ tvOS ]")]
    [SerializeField] private GameObject gamepadRequiredIcon;

    private void Awake()
    {
        // Done in Awake so the local save list is already loaded when this object's Start
        // initializes the menu.
        SavedGameHelper.FetchLocalSavedGames();
    }

	private void Start()
	{
		audioContext = Contexts.sharedInstance.audio;
		inputContext = Contexts.sharedInstance.input;
        ShowTitle();
        menu.Initialize(StartGame);
		inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
        // Called once by hand with the current value, so the prompt text is right before the
        // listener registered on the next line reports any later change.
        OnAnyInputSystemType(inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        if (!audioContext.isSuppressBGM)
		{
			audioContext.CreateBGM(bgm);
		}
        audioContext.isSuppressBGM = false;
        Contexts.sharedInstance.framework.cameraService.value.SetCameraEnabled(false);
        Platform platform = Contexts.sharedInstance.config.platform.value;
        gamepadRequiredIcon.SetActive(platform == Platform.tvOS);

        ControllerManager.Instance.StartAssignment();
        ControllerManager.Instance.EndAssignment();
    }

    private void OnDestroy()
	{
        if (!Bootstrap.IsQuitting)
        {
            inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
        }
    }

    private void Update()
    {
        // Polling stops once menuShown is true; only ShowTitle sets it back to false.
        if (!menuShown)
        {
            if (AnyButtonDown() || AnyTouchDown())
            {
                Platform platform = Contexts.sharedInstance.config.platform.value;
                if (platform == Platform.Switch)
                {
                    ControllerSupportApplet.Instance.isAnyButtonPressed = true;
                }

                ShowMenu();
            }
        }
    }

    private void ShowTitle()
    {
        menuShown = false;
        animator.Play(titleIdleHash);
    }

    private void ShowMenu()
    {
        menuShown = true;
        // Clearing first keeps repeated ShowMenu calls from stacking handlers; AddOnce drops the
        // handler after its first dispatch.
        canvasAnimator.OnMenuBecameVisible.RemoveAll();
        canvasAnimator.OnMenuBecameVisible.AddOnce(canvasAnimator_OnMenuBecameVisible);
        animator.Play(titleMoveHash);
        Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
        menu.Show();
    }

    /// <summary>
    /// Runs from the canvas animation event, so the menu takes input and the cursor appears only
    /// after it has animated into view.
    /// </summary>
    private void canvasAnimator_OnMenuBecameVisible()
    {
        menu.Activate();
        inputContext.ShowCursor();
    }

    private void StartGame(bool showIntro = false)
	{
		// started and enabled = false both stop a second press or a repeated callback from issuing
		// another scene change.
		if (started)
		{
			return;
		}
        menu.Deactivate();
        menu.TearDown();
        started = true;
		enabled = false;
		audioContext.StopBGM(0.5f);
		audioContext.CreateSFX(startSFX);
        if (showIntro)
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, introSceneData, introTransitionData);
        }
        else
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
        }
        inputContext.HideCursor();
    }

    private bool AnyButtonDown()
    {
        return ReInput.controllers.GetAnyButton();
    }

    private bool AnyAxisMoved()
    {
        // True when either legacy axis reads anything other than zero.
        return Mathf.Abs(Input.GetAxis("Horizontal")) > Mathf.Epsilon ||
               Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Epsilon;
    }
    private bool MouseMoved()
    {
        // True when the mouse moved within the last 0.25 seconds of unscaled time.
        return ReInput.controllers.Mouse.GetLastTimeAnyAxisChanged() > ReInput.time.unscaledTime - 0.25f;
    }
    private bool AnyTouchDown()
    {
        // Checks whether the left mouse button is held, which Unity also reports for a touch by
        // default.
        return Input.GetMouseButton(0);
    }

    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        // Console input shows the press-any-button prompt; any other input system type shows the
        // touch-to-start prompt.
        pressAnyButtonText.Translate(value == InputSystemType.Console ? "Script/TITLE_PRESSANYBUTTON" : "Script/TITLE_TOUCHTOSTART");
    }
}
