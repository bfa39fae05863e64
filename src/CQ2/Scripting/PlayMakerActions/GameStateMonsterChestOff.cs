/*
 * Turns the monster chest off through ScriptingUtils when entered, finishing at once, and again on
 * load so the loaded state matches.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateMonsterChestOff : CQFsmStateAction
	{
		public override void OnEnter()
		{
			ScriptingUtils.MonsterChestOff();
			Finish();
		}

		public override void OnLoad()
		{
			ScriptingUtils.MonsterChestOff();
		}
	}
}
