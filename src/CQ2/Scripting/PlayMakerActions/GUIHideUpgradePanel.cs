/*
 * Hides the upgrade panel when the state is entered and again when CQFsmStateAction.Load runs,
 * finishing at once on enter.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIHideUpgradePanel : CQFsmStateAction
	{
		public override void OnEnter()
		{
			Hide();
			Finish();
		}

		public override void OnLoad()
		{
			Hide();
		}

		private void Hide()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.HideUpradePanel();
		}
	}
}
