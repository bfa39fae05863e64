/*
 * Plays the prologue cutscene with its BGM, then changes to the title scene. That happens either
 * when the cutscene's end event fires or as soon as the player clicks or presses a skip button.
 * Input is ignored until the scene's enter transition ends, and the transition listener is removed
 * at that point. The music is faded out by the cutscene's own StopBGM animation event.
 */
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrologueCutscene : MonoBehaviour, ITransitionEnterEndedListener
{
    [SerializeField, Header("[ Cutscene ]")] SoundData bgm;

    [SerializeField, Header("[ Title ]")] SceneData titleSceneData;
    [SerializeField] CameraTransitionData titleTransitionData;
    [SerializeField] CutsceneAnimationEventHandler cutsceneAnimationEventHandler;

    /// <summary>
    /// Becomes true when the enter transition ends. Update reads no skip input before that.
    /// </summary>
    bool started;
    /// <summary>
    /// Set by End, so a skip and the end event together request the title change only once.
    /// </summary>
    bool ended;

    void OnEnable()
    {
        Contexts.sharedInstance.audio.CreateBGM(bgm);

        // BGMはStopBGMを使って止めるので、BGMマネージャは一旦止める
        Contexts.sharedInstance.audio.isSuppressBGM = true;

        cutsceneAnimationEventHandler.OnCutsceneEnd += () =>
        {
            // Animationの最後まで行ってしまった場合はSkipしたことにして終了する。
            if (!ended)
            {
                End();
            }
        };

        cutsceneAnimationEventHandler.OnStopBGM += () =>
        {
            Contexts.sharedInstance.audio.StopBGM(fadeDuration: 0.5F);
        };

        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);

        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
    }



    void Update()
    {
        if (!started) return;

        if (!ended)
        {
            // A single press skips here, with no hint step.
            if (Input.GetMouseButtonDown(0) || IsSkipButtonDown())
            {
                Skip();
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any Rewired player reports ExitCutscene pressed. It returns false
    /// when no player does, including when there are no players.
    /// </summary>
    bool IsSkipButtonDown()
    {
        foreach (var player in Rewired.ReInput.players.AllPlayers)
        {
            if (player.GetButtonDown((int)SystemAction.ExitCutscene))
            {
                return true;
            }
        }

        return false;
    }

    void Skip()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.skip);

        End();
    }

    void End()
    {
        ended = true;
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, titleSceneData, titleTransitionData);
    }

    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener();

        started = true;
    }
}
