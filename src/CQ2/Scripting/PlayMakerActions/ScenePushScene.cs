/*
 * Queues a scene Push command with the configured scene and camera transition, and finishes at
 * once.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class ScenePushScene : FsmStateAction {
        public SceneData scene;
        public CameraTransitionData transitionData;

        public override void OnEnter () {
            Contexts.sharedInstance.framework.CreateSceneCommand (SceneCommand.Push, scene, transitionData);
            Finish ();
        }
    }
}
