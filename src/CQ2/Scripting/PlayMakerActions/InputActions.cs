/*
 * Actions that issue a single Push, Pop or Set input state command for the InputState chosen in
 * the inspector and finish at once. They let a state machine adjust input outside the paired push
 * and pop of the panel actions.
 */
using HutongGames.PlayMaker;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory("CatQuest-Technical")]
	public class InputPopInputState : FsmStateAction
	{
		public InputState inputState;

		public override void OnEnter()
		{
			// Passes the chosen state to Pop, whereas the panel callbacks always pop with
			// InputState.None.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, inputState);

			Finish();
		}
	}

	[ActionCategory("CatQuest-Technical")]
	public class InputPushInputState : FsmStateAction
	{
		public InputState inputState;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, inputState);

			Finish();
		}
	}

	[ActionCategory("CatQuest-Technical")]
	public class InputSetInputState : FsmStateAction
	{
		public InputState inputState;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, inputState);

			Finish();
		}
	}
}
