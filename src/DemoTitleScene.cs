/*
 * Runs the demo title screen from Update. On enable it starts the title BGM, sets UI input and
 * plays the idle title animation. A button press or a left click on the touch panel plays the move
 * animation. That animation's menu-visible callback wires the one-player and two-player relays and
 * activates the menu. Picking an entry sets the game mode and requests the next scene once. While
 * the title shows, idle time is counted. Past the threshold, if attract mode is enabled, the BGM
 * stops, a demo video plays and input is set to None. Any input then returns to the title.
 */
using CatQuest.Data;
using DG.Tweening;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// デモ版のタイトルシーンのコントローラ
/// </summary>
public class DemoTitleScene : MonoBehaviour
{
    [SerializeField] SceneData sceneData;
    [SerializeField] CameraTransitionData transitionData;
    [SerializeField] SoundData titleBGM;
    [SerializeField] SoundData startSFX;
    [SerializeField] Image touchPanel;
    [SerializeField] Animator animator;
    [SerializeField] TitleSceneCanvasAnimator canvasAnimator;
    /// <summary>
    /// Guards StartGame, so the scene-change request and the start sound happen at most once.
    /// </summary>
    bool started;
    /// <summary>
    /// Becomes true only in the menu-visible callback, and ShowTitle clears it. While it is false,
    /// a button press or touch calls ShowMenu again.
    /// </summary>
    bool menuShown;

    [SerializeField] bool enableAttractMode;
    [SerializeField, ShowIf("enableAttractMode", true)] float timeToEnterAttractMode;
    /// <summary>
    /// Seconds without input while the title is shown. It resets on any input and after each
    /// attract attempt.
    /// </summary>
    [ReadOnly, ShowInInspector] float elapsedTime;
    [ReadOnly, ShowInInspector] bool isInAttractMode;

    [SerializeField] VideoPlayer videoPlayer;

    AudioContext audioContext;
    InputContext inputContext;

    int titleIdleHash = Animator.StringToHash("title_idle");
    int titleMoveHash = Animator.StringToHash("title_move");

    [SerializeField] DemoMenuViewController demoMenu;

    /// <summary>
    /// Set by a left click on the touch panel and read as the touch signal.
    /// </summary>
    private bool touchPanelClicked;

    void OnEnable()
    {
        inputContext = Contexts.sharedInstance.input;
        audioContext = Contexts.sharedInstance.audio;

        audioContext.CreateBGM(titleBGM);

        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        touchPanel.OnPointerClickAsRelay().AddListener(touchPanel_OnPointerClick);

        ShowTitle();
    }

    private void touchPanel_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            touchPanelClicked = true;
        }
    }

    void Update()
    {
        if (!isInAttractMode)
        {
            if (!menuShown)
            {
                // メニューを表示
                if (AnyButtonDown() || AnyTouchDown())
                {
                    ShowMenu();
                }
            }

            // Any button, axis or touch resets the idle timer, so the same press that opens the
            // menu also postpones attract mode.
            if (WillExitAttractMode())
            {   // 入力があったので、アイドルの時間をゼロに戻す。
                elapsedTime = 0;
            }

            // タイトル表示中に一定時間ごとにデモを再生
            elapsedTime += Time.deltaTime;
            // For example, with timeToEnterAttractMode set to 30, about 30 idle seconds call
            // EnterAttractMode. The timer resets even when attract mode is disabled, so with it
            // disabled the check just repeats every 30 seconds with no effect.
            if (elapsedTime > timeToEnterAttractMode)
            {
                EnterAttractMode();
                elapsedTime = 0;
            }
        }
        else
        {
            // デモ再生中はInactive状態にしておき、何か入力があったらBGMをスタートして復帰する。
            if (WillExitAttractMode())
            {
                ExitAttractMode();
            }
        }

        // Cleared after both branches have read it, so one click counts as touch input for only
        // this Update.
        touchPanelClicked = false;

    }

    void EnterAttractMode()
    {
        if (!enableAttractMode) return;

        isInAttractMode = true;

        // BGM止める
        audioContext.StopBGM(fadeDuration: 0.5f);

        // デモ動画再生
        videoPlayer.enabled = true;
        videoPlayer.Play();

        //　入力を停止
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
    }

    /// <summary>
    /// Undoes EnterAttractMode: video, BGM, flag and input. It then returns to the idle title with
    /// the menu deactivated, so another press is needed to open the menu.
    /// </summary>
    void ExitAttractMode()
    {
        // ビデオを止める
        videoPlayer.Stop();

        // BGMを復帰
        audioContext.CreateBGM(titleBGM);

        isInAttractMode = false;

        // 入力復活
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        // タイトル画面に戻す
        ShowTitle();
    }

    bool WillExitAttractMode()
    {
        // いずれかの入力があった時点で終了する
        return AnyButtonDown() || AnyAxisMoved() || AnyTouchDown();
    }

    void ShowTitle()
    {
        menuShown = false;

        // アニメーション再生
        animator.Play(titleIdleHash);

        // メニューを消す
        demoMenu.Deactivate();
    }

    /// <summary>
    /// Clearing the relay before AddOnce means that repeated presses during the move animation
    /// leave only one pending menu-visible callback.
    /// </summary>
    void ShowMenu()
    {
        // すでに登録されているイベント捨てて、
        canvasAnimator.OnMenuBecameVisible.RemoveAll();
        // メニュー表示アニメーション終了イベントを仕込む
        canvasAnimator.OnMenuBecameVisible.AddOnce(canvasAnimator_OnMenuBecameVisible);

        // アニメーション再生
        animator.Play(titleMoveHash);
    }



    /// <summary>
    /// Both relays are cleared and re-added as one-shot listeners, so each choice runs its handler
    /// once, even if the menu is shown again after attract mode.
    /// </summary>
    void canvasAnimator_OnMenuBecameVisible()
    {
        menuShown = true;

        // メニューが選択された時のイベントを張り込んで

        demoMenu.OnOnePlayer.RemoveAll();
        demoMenu.OnTwoPlayer.RemoveAll();

        demoMenu.OnOnePlayer.AddOnce(OnOnePlayer);
        demoMenu.OnTwoPlayer.AddOnce(OnTwoPlayer);

        // メニューを有効化してメニューを操作できるようにする
        demoMenu.Activate();
    }

    /// <summary>
    /// Disabling the component stops Update, so no more input opens the menu or enters attract mode
    /// while the scene change is pending.
    /// </summary>
    void StartGame()
    {
        if (started) return;
        started = true;
        enabled = false;
        audioContext.StopBGM(0.5f);
        audioContext.CreateSFX(startSFX);

        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
    }

    bool AnyButtonDown()
    {
        return ReInput.controllers.GetAnyButton();
    }

    /// <summary>
    /// Reads Unity's legacy Input axes, not Rewired. Any nonzero Horizontal or Vertical value
    /// counts as movement.
    /// </summary>
    bool AnyAxisMoved()
    {
        return Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;
    }

    bool MouseMoved()
    {
        // 動いていたら反応していることにする
        return ReInput.controllers.Mouse.GetLastTimeAnyAxisChanged() > (ReInput.time.unscaledTime - 0.25F);
    }

    /// <summary>
    /// Touch is not polled here. It is true only while the click flag set by the touch panel is
    /// still up.
    /// </summary>
    bool AnyTouchDown()
    {
        return touchPanelClicked;
    }

    void OnOnePlayer()
    {
        Contexts.sharedInstance.gameState.SetGameMode(GameMode.SinglePlayer);
        StartGame();
    }

    void OnTwoPlayer()
    {
        Contexts.sharedInstance.gameState.SetGameMode(GameMode.TwoPlayer);
        StartGame();
    }
}
