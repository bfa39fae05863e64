/*
 * Ends the demo when a chosen quest completes. On start it registers as a completion listener on
 * that quest's entity. On completion it unregisters, pushes an input state that takes no input,
 * and half-pauses the game. After a two-second DOTween interval it fades out the BGM and requests
 * the change to the demo-end scene.
 */
using DG.Tweening;
using UnityEngine;
using CatQuest.Data;
using UnityEngine.SceneManagement;

public class DemoScript : MonoBehaviour, IQuestCompletedListener
{
    [SerializeField] QuestID targetQuestId;
    [SerializeField] SceneData demoEndSceneData;
    [SerializeField] CameraTransitionData sceneTransitionData;
    
    void Start()
    {
        var questContext = Contexts.sharedInstance.quest;

        // クエスト終了を監視
        var targetQuestEntity = questContext.GetEntityWithQuestID(targetQuestId);
        targetQuestEntity.AddQuestCompletedListener(this);
    }

    void IQuestCompletedListener.OnQuestCompleted(QuestEntity entity)
    {
        // It unregisters before ending, so a later completion notice from the same entity cannot
        // start the end sequence again.
        entity.RemoveQuestCompletedListener(this, true);
        EndDemo();
    }

    void EndDemo()
    {
        // プレイヤー操作を止める
        var inputContext = Contexts.sharedInstance.input;
        inputContext.CreateInputStateCommand(InputStateCommand.Push, InputState.None);

        // ゲームを止める（この中でIQuestScreenResetStateSystemが反応して完了したクエスト関連のUIが消える）
        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

        // 間を置いて
        DOTween.Sequence()
            .AppendInterval(2)
            .AppendCallback(ReturnToTitle)
            ;
    }

    void ReturnToTitle()
    {
        // 基本的にSEやジングルが被らないようにするのが仕事のAudioScriptだけど、どうしてもこういう箇所は出てしまう。。ここでは強引に止める
        Contexts.sharedInstance.audio.StopBGM(0.5f);

        // タイトルへ
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, demoEndSceneData, sceneTransitionData);
    }

}
