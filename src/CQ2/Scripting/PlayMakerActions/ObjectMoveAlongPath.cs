/*
 * Tweens a QuestObject along a path made from a GameObject's position and its children's
 * positions, updating the sorting order from y on each tween step. With nowait it finishes at once
 * while the tween runs on. Otherwise it finishes when the tween completes. With
 * removePlayerControl and without nowait, it pushes an empty input state and a half pause on entry
 * and pops both on completion. OnLoad and OnCancel snap the object to the last path point, and
 * OnEnd snaps it back to the position captured on entry.
 */
using System;
using CatQuest.Data;
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions {
    [ActionCategory ("CatQuest")]
    public class ObjectMoveAlongPath : CQFsmStateAction {
        [RequiredField]
        public QuestObject questObject;
        [RequiredField]
        public FsmGameObject pathObject;
        public FsmFloat duration;
        public PathType pathType;
        public Ease ease;
        public FsmBool nowait;
        /// <summary>
        /// The editor hides this field while nowait is set, because the push and the pop are both
        /// skipped in that case.
        /// </summary>
        [HideIf ("IsNoWait")]
        public FsmBool removePlayerControl;
        Vector3[] _pathPoints;
        Vector3 startingPosition;

        /// <summary>
        /// Built once and then cached. GetComponentsInChildren includes the root's own Transform,
        /// so the root position appears both at index 0 and in the copied list. For example, a root
        /// with two children gives 4 points: root, root, child1, child2.
        /// </summary>
        Vector3[] pathPoints {
            get {
                if (_pathPoints == null) {
                    var points = pathObject.Value.GetComponentsInChildren<Transform> ();
                    _pathPoints = new Vector3[points.Length + 1];
                    _pathPoints[0] = pathObject.Value.transform.position;
                    for (var i = 0; i < points.Length; i++) {
                        _pathPoints[i + 1] = points[i].position;
                    }
                }
                return _pathPoints;
            }
        }

        public override void Reset () {
            duration = 0.5f;
            pathType = PathType.Linear;
            ease = Ease.InOutSine;
        }

        public override void OnEnter () {
            startingPosition = questObject.transform.position;
            // Snapping to the current position kills any tween still running on the transform
            // before the new DOPath starts.
            SetObjectToPosition (startingPosition);
            questObject.transform.DOPath (pathPoints, duration.Value, pathType, PathMode.TopDown2D).SetEase (ease).OnUpdate (() => {
                questObject.UpdateSortingOrder (questObject.transform.position.y);
            }).OnComplete (OnComplete);
            //block control of primary character

            if (nowait.Value) {
                Finish ();
            } else if (removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Push, InputState.None);
                Contexts.sharedInstance.gameState.CreatePauseCommand (PauseFlags.Half);
            }
        }

        public override void OnLoad () {
            // On load the object is placed straight at the path's end, with no tween.
            SetObjectToPosition (pathPoints[pathPoints.Length - 1]);
        }

        public override void OnEnd () {
            SetObjectToPosition (startingPosition);
        }

        public override void OnCancel () {
            SetObjectToPosition (pathPoints[pathPoints.Length - 1]);
        }

        void OnComplete () {
            if (!nowait.Value && removePlayerControl.Value) {
                Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand ();
            }
            Finish ();
        }

        /// <summary>
        /// Killing the tween first stops it from moving the object again after the snap.
        /// </summary>
        void SetObjectToPosition (Vector3 position) {
            questObject.transform.DOKill ();
            questObject.transform.position = position;
            questObject.UpdateSortingOrder (questObject.transform.position.y);
        }

        public bool IsNoWait () {
            return nowait.Value;
        }
    }
}
