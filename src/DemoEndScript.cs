/*
 * A PlayMaker action that does its work on entering its state. It stops the game systems, fades
 * the BGM out over half a second, and then requests the change to the demo-end scene.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CatQuest.Data;

[ActionCategory("CatQuest")]
public class DemoEndScript : FsmStateAction
{
    public SceneData demoEndScene;
    public CameraTransitionData transitionData;

    public override void OnEnter()
    {
        Bootstrap.StopGameSystems();

        // やや強引に止める
        Contexts.sharedInstance.audio.StopBGM(0.5f);

        // デモ終了シーンへ
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, demoEndScene, transitionData);
    }
}
