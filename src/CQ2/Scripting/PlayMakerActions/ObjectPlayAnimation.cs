/*
 * Plays a named animation on an AnimatedQuestObject and finishes the state only when the object
 * invokes the completion callback.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {

    [ActionCategory ("CatQuest")]

    public class ObjectPlayAnimation : FsmStateAction {
        public AnimatedQuestObject questObject;
        public string animationName;

        public override void OnEnter () {
            questObject.PlayAnimation (animationName, OnComplete);
        }

        void OnComplete () {
            Finish ();
        }
    }
}
