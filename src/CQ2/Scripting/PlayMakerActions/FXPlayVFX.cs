/*
 * Spawns the assigned visual effect at a Transform's position, at a GameObject's position, or at
 * both, then finishes in the same frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class FXPlayVFX : FsmStateAction
	{
		[RequiredField]
		public VFXData vfx;
		public FsmGameObject position;
		[ObjectType(typeof(Transform))]
		public FsmObject transformObject;

		public override void OnEnter()
		{
			// Each source is checked on its own: when both are set, two effects are created, and
			// when neither is set, none is.
			if (transformObject.Value != null)
			{
				Contexts.sharedInstance.game.CreateVFX(vfx, (transformObject.Value as Transform).position);
			}
			if (position.Value != null)
			{
				Contexts.sharedInstance.game.CreateVFX(vfx, position.Value.transform.position);
			}
            Finish();
		}

		public override void Reset()
		{
			vfx = null;
			position = null;
		}
	}
}
