/*
 * Unlocks the MonsterChestController on the FSM's own GameObject if one is present, and finishes
 * at once either way.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ChestUnlockChest : FsmStateAction
	{
		public override void OnEnter()
		{
			var monsterChestController = Fsm.GameObject.GetComponent<MonsterChestController>();
			if (monsterChestController != null)
				monsterChestController.UnlockChest();
			
			Finish();
		}
	}
}
