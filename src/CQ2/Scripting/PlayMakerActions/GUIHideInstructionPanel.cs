/*
 * Hides the instruction panel on enter, on load and on resume, so whenever the lifecycle replays
 * this state the panel is hidden again.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.UI;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIHideInstructionPanel : CQFsmStateAction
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
			Contexts.sharedInstance.gUI.gUIBase.value.HideInstruction();
		}

		public override void OnResume()
		{
			Hide();
		}
	}
}
