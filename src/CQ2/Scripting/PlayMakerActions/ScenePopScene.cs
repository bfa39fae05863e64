/*
 * Queues a scene Pop command that carries only the camera transition, with no scene argument, and
 * finishes immediately.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class ScenePopScene : FsmStateAction {
        public CameraTransitionData transitionData;

        public override void OnEnter () {
            Contexts.sharedInstance.framework.CreateSceneCommand (SceneCommand.Pop, null, transitionData);
            Finish ();
        }
    }
}
