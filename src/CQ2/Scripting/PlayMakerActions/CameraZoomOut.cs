/*
 * Disables ProCamera2D, then tweens the camera over 0.75 s to depth -20 above the targets'
 * midpoint and finishes. ProCamera2D stays off until CameraZoomIn's tween completes.
 */
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class CameraZoomOut : FsmStateAction
	{
        public override void OnEnter()
		{
            ProCamera2D.Instance.enabled = false;

            var gameCamera = ProCamera2D.Instance.GameCamera.transform;
            var target = ProCamera2D.Instance.TargetsMidPoint;
            // Scales OffsetY by 20/3.5; for example, with OffsetY 1 the y position rises by about
            // 5.71.
            target.y += -20f * ProCamera2D.Instance.OffsetY / -3.5f;
            target.z = -20f;
            gameCamera
            .DOLocalMove(target, 0.75f)
            .SetEase(Ease.InOutCubic)
            .OnComplete(() => {
                Finish();
            });
		}
	}
}
