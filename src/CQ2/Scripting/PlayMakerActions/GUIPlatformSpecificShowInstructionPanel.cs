/*
 * Shows a localized instruction while the state runs and keeps it in step with input changes and
 * the action lifecycle. OnEnter shows it, finishes at once, and subscribes to input-system-type
 * changes, which hide and re-show the panel; OnExit unsubscribes. Through CQFsmStateAction, load
 * and resume show it again, while end and pause hide it. On touch input the iOS entry supplies the
 * text; otherwise the action's own term and message are used, either as a tutorial instruction
 * with a button hint or as a plain one.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GUIPlatformSpecificShowInstructionPanel : CQFsmStateAction, IAnyInputSystemTypeListener
	{
		[RequiredField]
		[UIHint(UIHint.TextArea)]
		public FsmString message;
		public FsmString term;
		public FsmBool usesButtonHint;

		/// <summary>
		/// Shown in the inspector only while usesButtonHint is on, through NotUsesButtonHint.
		/// </summary>
		[HideIf("NotUsesButtonHint")]
		public FsmInt actionId;

		/// <summary>
		/// Per-platform text entries; PickPlatformSpecificData chooses among them by the configured
		/// platform.
		/// </summary>
		public Data PS4;
		public Data Switch;
		public Data XboxOne;
		public Data iOS;
		public Data Android;
		public Data PC;
		public Data tvOS;

		public override void OnEnter()
		{
			Show();
			Finish();

			// The subscription is made after Finish and lasts until OnExit, so input-type changes
			// still refresh the panel while the state is active.
			Contexts.sharedInstance.input.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
		}

		public override void OnExit()
		{
			Contexts.sharedInstance.input.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this, true);
		}

		public override void OnLoad()
		{
			Show();
		}

		private void Show()
		{
			var data = PickPlatformSpecificData();
			bool isTouch = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
			if (isTouch)
			{
				// Touch input always uses the iOS entry, whatever platform was picked.
				data = iOS;
				Contexts.sharedInstance.gUI.gUIBase.value.ShowInstruction(
					LocalizationHelper.TranslateOrDefault(data.term, data.message));
			}
			else
			{
				// Non-touch input uses the action's own term and message; the tutorial variant
				// also passes actionId.
				if (usesButtonHint.Value)
				{
					Contexts.sharedInstance.gUI.gUIBase.value.ShowTutorialInstruction(
						LocalizationHelper.TranslateOrDefault(term.Value, message.Value), actionId.Value);
				}
				else
				{
					Contexts.sharedInstance.gUI.gUIBase.value.ShowInstruction(
						LocalizationHelper.TranslateOrDefault(term.Value, message.Value));
				}
			}
		}

		private void Hide()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.HideInstruction();
		}

		public override void OnEnd()
		{
			Hide();
		}

		public override void OnPause()
		{
			Hide();
		}

		public override void OnResume()
		{
			Show();
		}

		/// <summary>
		/// Console and mobile platforms map straight to their entries; any other platform value
		/// falls through to the controller check.
		/// </summary>
		private Data PickPlatformSpecificData()
		{
			switch (Contexts.sharedInstance.config.platform.value)
			{
				case Platform.PS4: 		   return PS4;
				case Platform.Switch:	   return Switch;
				case Platform.XboxOne:     return XboxOne;

				case Platform.iOS:         return iOS;
				case Platform.Android:     return Android;
				case Platform.tvOS:        return tvOS;
			}
			return PickPCControllerSpecificData();
		}

		/// <summary>
		/// Uses player 0's last active controller, else its first joystick, else the keyboard if
		/// one exists. A joystick on the PS4 map gets PS4, every other joystick gets XboxOne, and a
		/// keyboard or no controller gets PC.
		/// </summary>
		private Data PickPCControllerSpecificData()
		{
			var player = Rewired.ReInput.players.GetPlayer(0);
			var controller = player.controllers.GetLastActiveController();

			if (controller == null)
			{
				if (player.controllers.joystickCount > 0)
				{
					controller = player.controllers.Joysticks[0];
				}
				else
				{
					controller = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
				}
			}

			if (controller != null &&
				controller.type == Rewired.ControllerType.Joystick)
			{
				var hardwareType = controller.hardwareTypeGuid;
				if (hardwareType == ControllerGlyphs.Instance.PS4ControllerMap.Guid)
				{
					return PS4;
				}
				else if (hardwareType == ControllerGlyphs.Instance.XboxControllerMap.Guid)
				{
					return XboxOne;
				}
				else
				{
					return XboxOne;
				}
			}
			return PC;
		}

		public bool NotUsesButtonHint()
		{
			return !usesButtonHint.Value;
		}

		/// <summary>
		/// Hides and then re-shows so the text matches the new input type; for example, switching
		/// to Touch brings in the iOS entry.
		/// </summary>
		public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
		{
			Hide();
			Show();
		}

		[System.Serializable]
		public class Data
		{
			[UIHint(UIHint.TextArea)]
			public string message;
			public string term;
		}
	}
}
