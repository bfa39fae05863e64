/*
 * Tweens the game camera over 0.75 s to the ProCamera2D targets' midpoint, raised by OffsetY, at
 * depth -3.5. When the tween completes it re-enables ProCamera2D and finishes the state.
 */
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class CameraZoomIn : FsmStateAction
	{
        public override void OnEnter()
		{
            var gameCamera = ProCamera2D.Instance.GameCamera.transform;
            var target = ProCamera2D.Instance.TargetsMidPoint;
            target.y += ProCamera2D.Instance.OffsetY;
            // Fixed near depth; CameraZoomOut scales its y offset against this same -3.5.
            target.z = -3.5f;

            gameCamera
            .DOLocalMove(target, 0.75f)
            .SetEase(Ease.InOutCubic)
            .OnComplete(() => {
                ProCamera2D.Instance.enabled = true;
                Finish();
            });
		}
	}
}
