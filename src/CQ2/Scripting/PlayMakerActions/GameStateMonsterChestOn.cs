/*
 * Turns the monster chest on through ScriptingUtils when entered, finishing at once, and again on
 * load so the loaded state matches.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateMonsterChestOn : CQFsmStateAction
	{
		public override void OnEnter()
		{
			ScriptingUtils.MonsterChestOn();
			Finish();
		}

		public override void OnLoad()
		{
			ScriptingUtils.MonsterChestOn();
		}
	}
}
