/*
 * Toggles the inventory to the chosen tab through the shared GUI base and finishes in the same
 * frame.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIOpenInventory : FsmStateAction
	{
		public InventoryTabType tabType;

		public override void OnEnter()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.ToggleInventory(tabType);
			Finish();
		}
	}
}
