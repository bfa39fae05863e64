/*
 * Hides the fullscreen image panel on the shared GUI base and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIHideFullscreenImagePanel : FsmStateAction
	{
		public override void OnEnter()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.HideFullscreenImagePanel();
			Finish();
		}
	}
}
