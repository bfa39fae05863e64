/*
 * Shows a modal, localized message sequence and holds the state until the player closes it.
 * OnEnter pushes the UI input state, half-pauses the game, picks the platform's Data entry (the
 * iOS one on touch), localizes each message, and hands the lines, an image and a callback to the
 * GUI. OnComplete then pops the input state, unpauses, and only then finishes, so the FSM waits
 * for the panel to close. Platform and controller selection follow the same rules as the
 * instruction-panel action.
 */
using System;
using CatQuest.Data;
using UnityEngine;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory( "CatQuest" )]
	public class GUIPlatformSpecificShowMessagePanel : FsmStateAction
	{
    #pragma warning disable 0649
		[RequiredField]
		[UIHint( UIHint.TextArea )]
		public FsmString message;
		public FsmString term;
        public FsmBool usesButtonHint;

		[HideIf( "NotUsesButtonHint" )]
		public FsmInt actionId;

		public Data PS4;
		public Data Switch;
		public Data XboxOne;
		public Data iOS;
		public Data Android;
		public Data PC;
		public Data tvOS;
    #pragma warning restore 0649

		public override void OnEnter()
		{
			// The Push here pairs with the Pop in OnComplete, and PauseFlags.Half pairs with
			// CreateUnpauseCommand there.
			Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Push, InputState.UI );
			Contexts.sharedInstance.gameState.CreatePauseCommand( PauseFlags.Half );

			var data = PickPlatformSpecificData();
			bool isTouch = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
			if ( isTouch ) {
				data = iOS;
			}
			
			// One output line per message, and terms may be shorter. For example, with 3 messages
			// and 2 terms the third line gets string.Empty as its term, with its own message as
			// the default.
			string[] localizedMessages = new string[data.messages.Length];
			for ( int i = 0 ; i < data.messages.Length ; i++ ) {
				string term = i < data.terms.Length ? data.terms[i] : string.Empty;
				localizedMessages[i] = LocalizationHelper.TranslateOrDefault( term, data.messages[i] );
			}

			if ( isTouch ) {
				Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage( localizedMessages, OnComplete, data.image );
			} else {
				// The tutorial variant shows only the single top-level message, not the entry's
				// lines, though it still uses the picked entry's image.
				if (usesButtonHint.Value) {
					var localizedMessage = LocalizationHelper.TranslateOrDefault( term.Value, message.Value );
					Contexts.sharedInstance.gUI.gUIBase.value.ShowTutorialMessage( new[] { localizedMessage }, actionId.Value, OnComplete, data.image );
				} else {
					Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(localizedMessages, OnComplete, data.image);
				}
			}
		}

		/// <summary>
		/// Runs when the GUI reports that the message has closed; it undoes OnEnter's input push
		/// and pause, then finishes the action.
		/// </summary>
		private void OnComplete()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand( InputStateCommand.Pop, InputState.None );
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Finish();
		}

		private Data PickPlatformSpecificData()
		{
			switch ( Contexts.sharedInstance.config.platform.value ) {
				case Platform.PS4:     return PS4;
				case Platform.Switch:  return Switch;
				case Platform.XboxOne: return XboxOne;

				case Platform.iOS:     return iOS;
				case Platform.Android: return Android;
				case Platform.tvOS:    return tvOS;
			}
			return PickPCControllerSpecificData();
		}

		/// <summary>
		/// PS4-map joysticks get PS4, other joysticks get XboxOne, and a keyboard or no controller
		/// gets PC.
		/// </summary>
		private Data PickPCControllerSpecificData()
		{
			var player = Rewired.ReInput.players.GetPlayer( 0 );
			var controller = player.controllers.GetLastActiveController();

			if ( controller == null ) {
				if ( player.controllers.joystickCount > 0 ) {
					controller = player.controllers.Joysticks[0];
				} else {
					controller = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
				}
			}

			if ( controller != null &&
				 controller.type == Rewired.ControllerType.Joystick ) {
				var hardwareType = controller.hardwareTypeGuid;
				if ( hardwareType == ControllerGlyphs.Instance.PS4ControllerMap.Guid ) {
					return PS4;
				} else if ( hardwareType == ControllerGlyphs.Instance.XboxControllerMap.Guid ) {
					return XboxOne;
				} else {
					return XboxOne;
				}
			}
			return PC;
		}

		public bool NotUsesButtonHint() { return !usesButtonHint.Value; }

		/// <summary>
		/// One platform's content: an image shown with the messages, the messages used as defaults,
		/// and terms matched to the messages by index.
		/// </summary>
		[Serializable]
		public class Data
		{
			public Sprite image;

			[ArrayEditor( VariableType.String, "", 0, 1, 65536 )]
			[UIHint( UIHint.TextArea )]
			public string[] messages;

			public string[] terms;
		}
	}
}
