/*
 * Plays the intro cutscene with its BGM, then changes to the overworld scene, either when the
 * cutscene's end event fires or when the player skips. Input is ignored until the scene's enter
 * transition ends. Skipping takes two presses. The first press fades in a touch or console hint.
 * The second press, made after the fade finishes, stops the BGM, plays the skip sound and ends the
 * cutscene. The hint hides itself again after skipResetDuration seconds.
 */
using System.Linq;
using CatQuest.Data;
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.Serialization;

public class IntroCutscene: MonoBehaviour, ITransitionEnterEndedListener
{

    [SerializeField, Header("[ Cutscene ]")] SoundData bgm;
    [SerializeField, Header("[ Overworld ]")] SceneData overworldSceneData;
    [SerializeField] CameraTransitionData overworldTransitionData;
    [SerializeField] CutsceneAnimationEventHandler cutsceneAnimationEventHandler; 
    [SerializeField] CanvasGroup consoleSkipHint;
    [FormerlySerializedAs("mobileSkipHint")] [SerializeField] CanvasGroup touchSkipHint;

    /// <summary>
    /// Set only when a hint finishes fading in. A press while it is false shows the hint instead of
    /// skipping.
    /// </summary>
    bool canSkip;
    bool started;
    /// <summary>
    /// Set by End, so no later skip input or end event requests the overworld change again.
    /// </summary>
    bool ended;
    float elapsedTime;

    [SerializeField] float skipResetDuration = 1F;

    void Awake()
    {
        consoleSkipHint.alpha = 0F;
        touchSkipHint.alpha = 0F;
    }

    void OnEnable()
    {
        // BGM再生開始
        Contexts.sharedInstance.audio.CreateBGM(bgm);

        // This path fades the BGM like Skip does but plays no skip sound.
        cutsceneAnimationEventHandler.OnCutsceneEnd += () =>
        {
            // Animationの最後まで行ってしまった場合はSkipしたことにして終了する。
            if (!ended)
            {
                Contexts.sharedInstance.audio.StopBGM(fadeDuration: 0.5F);
                End();
            }
        };

        // BGM始めちゃうと、UIの読み込みとかで表示がカクつくので、フェードイン時間だけ待ってからスタートする
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);

        // 入力受付開始
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
    }

    void Update()
    {
        if (!started) return;

        if (!ended)
        {
            // A left mouse click, or any Rewired player's ExitCutscene button, counts as a skip
            // request.
            var isSkipRequested = Input.GetMouseButtonDown(0) || IsSkipButtonDown();

            // During the 0.3-second fade-in, canSkip is still false, so further presses only call
            // ShowSkipHint again.
            if (!canSkip && isSkipRequested)
            {
                ShowSkipHint();
            }
            else if (isSkipRequested)
            {
                Skip();
            }
        }

        if (canSkip)
        {
            elapsedTime += Time.deltaTime;
            // For example, with the default skipResetDuration of 1, the hint fades in over 0.3
            // seconds and stays armed for about one more second. It then fades out and canSkip
            // clears, so the next press only shows it again.
            if (elapsedTime > skipResetDuration)
            {
                HideSkipHint();

                elapsedTime = 0;
            }
        }
    }

    void ShowSkipHint()
    {
        if (IsTouchInput())
        {
            touchSkipHint.DOFade(1, 0.3F).OnComplete(() =>
            {
                canSkip = true;
            });
        }
        else
        {
            consoleSkipHint.DOFade(1, 0.3F).OnComplete(() =>
            {
                canSkip = true;
            });

            // Finds the ButtonHint under the console hint, including an inactive one, and updates
            // its view as the hint appears.
            consoleSkipHint.GetComponentInChildren<ButtonHint>(true).UpdateView();
        }
    }

    void HideSkipHint()
    {
        touchSkipHint.DOFade(0, 0.3F);
        // Both hints fade out, whichever one was shown.
        consoleSkipHint.DOFade(0, 0.3F);

        canSkip = false;
    }

    bool IsTouchInput()
    {
        return Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
    }

    bool IsSkipButtonDown()
    {
        return ReInput.players.AllPlayers.Any(p => p.GetButtonDown((int)SystemAction.ExitCutscene));
    }

    void Skip()
    {
        Contexts.sharedInstance.audio.StopBGM(fadeDuration: 0.5F);
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.skip);

        End();
    }

    void End()
    {
        ended = true;
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, overworldSceneData, overworldTransitionData);
    }

    /// <summary>
    /// Runs when the scene's enter transition finishes. Update reads no skip input before this.
    /// </summary>
    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        started = true;
    }
}
