/*
 * An action whose OnEnter is overridden with an empty body.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	public class GUIActionBase : FsmStateAction
	{
		public override void OnEnter()
		{
		}
	}
}
