/*
 * PlayMaker state actions that open game UI panels from a state machine, plus one branch on an
 * object variable. Most panel actions follow one pattern. OnEnter pushes the UI input state,
 * requests a half pause and passes a callback to the GUI base reached through
 * Contexts.sharedInstance. That callback pops the input state, unpauses, may send a yes or no
 * event, and then calls Finish, so the state stays active until the panel reports back. The image,
 * instruction, tracker, quest-title, upgrade and wave actions instead show something and finish at
 * once, without touching input or pause. Text is localized by passing a term and the inline text
 * to LocalizationHelper.TranslateOrDefault.
 */
using UnityEngine;
using DG.Tweening;
using HutongGames.PlayMaker;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
    /// <summary>
    /// Asks a yes/no question and stays active until the player answers, then routes the state
    /// machine through yesEvent or noEvent.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowConfirmationPanel : FsmStateAction
    {
        [RequiredField]
        public FsmString confirmationText;

        /// <summary>
        /// Not marked RequiredField, so it may be empty when only the inline confirmationText is
        /// used.
        /// </summary>
        public FsmString term;

        public FsmEvent yesEvent;

        public FsmEvent noEvent;

        public override void OnEnter()
        {
            string message = LocalizationHelper.TranslateOrDefault(term.Value, confirmationText.Value);

            // This Push and the half pause are undone only in OnConfirmation. If the callback
            // never runs, input stays in the UI state and the game stays half paused.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowConfirmation(message, OnConfirmation);
        }

        private void OnConfirmation(bool yes)
        {
            // Input and pause are restored before the event is sent, so any state reached through
            // yesEvent or noEvent starts with them already released.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();

            if (yes)
            {
                Fsm.Event(yesEvent);
            }
            else
            {
                Fsm.Event(noEvent);
            }

            // Finish comes after the event, matching the order used by the other branching actions
            // in this file.
            Finish();
        }
    }

    /// <summary>
    /// Shows a Dialog asset with the same push, pause, callback and restore cycle, and finishes
    /// when the dialog reports completion.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowDialogPanel : FsmStateAction
    {
        [RequiredField]
        public Dialog dialog;

        public override void OnEnter()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowDialog(dialog, OnComplete);
        }

        private void OnComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();

            Finish();
        }
    }

    /// <summary>
    /// Plays an emoji animation over the player character or over an NPC, pushing InputState.None
    /// and a half pause while it plays. With nowait set, input and pause are restored and the
    /// action finishes at once while the animation keeps running. Otherwise both wait for the
    /// animation to end.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowEmoji : FsmStateAction
    {
        public FsmBool useNPC;
        /// <summary>
        /// HideIf names the methods IsUsingNPC and IsNotUsingNPC by string, so those methods must
        /// keep these names for the inspector to switch between the two fields.
        /// </summary>
        [HideIf("IsUsingNPC")]
        public PlayerCharacter playerCharacter;
        [HideIf("IsNotUsingNPC"), ObjectType(typeof(GameEntityObjectWrapper)), UIHint(UIHint.Variable)]
        public FsmObject npc;
        [RequiredField, ObjectType(typeof(AnimationClip))]
        public FsmObject animationClip;
        /// <summary>
        /// Set from the object pool in OnEnter and released only by Cleanup once the animation
        /// completes.
        /// </summary>
        WorldUIEmojiViewController emojiViewController;
        public FsmBool nowait;

        public override void Reset()
        {
            useNPC = false;
            playerCharacter = PlayerCharacter.Cat;
            npc = null;
            nowait = false;
        }

        public override void OnEnter()
        {
            GameEntity gameEntity = GetGameEntity();

            emojiViewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIEmojiViewController>();
            emojiViewController.transform.position = gameEntity.position.value;
            emojiViewController.TrackGameEntity(gameEntity);

            // The cast gives null if the object in animationClip is not an AnimationClip.
            emojiViewController.PlayAnimation(animationClip.Value as AnimationClip, OnAnimationComplete);

            // Pushes InputState.None, unlike the panel actions, which push InputState.UI.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

            // With nowait the pop and unpause run at once, so OnAnimationComplete must not repeat
            // them.
            if (nowait.Value)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();

                Finish();
            }
        }

        private void OnAnimationComplete()
        {
            // Guarded so the restore runs exactly once. With nowait it already ran in OnEnter, and
            // running it again would pop an input state this action did not push.
            if (!nowait.Value)
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();

                Finish();
            }

            // Runs in both modes, so the pooled view is destroyed even after an early Finish.
            Cleanup();
        }

        private void Cleanup()
        {
            if (emojiViewController != null)
            {
                emojiViewController.Destroy();
                emojiViewController = null;
            }
        }

        private GameEntity GetGameEntity()
        {
            if (IsUsingNPC())
            {
                // Looks up the unit by npc.Name, which is the name of the FSM variable, not its
                // stored object.
                return ScriptingUtils.GetUnitInContext(npc.Name).questUnit.entity;
            }

            return Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        }

        public bool IsUsingNPC()
        {
            return useNPC.Value;
        }

        public bool IsNotUsingNPC()
        {
            return !useNPC.Value;
        }
    }

    /// <summary>
    /// Shows a sequence of localized strings in the fullscreen dialog and finishes when it closes.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowFullscreenDialogPanel : FsmStateAction
    {
        [ArrayEditor(VariableType.String, "", 0, 1, 65536), UIHint(UIHint.TextArea)]
        public FsmArray messages;
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray terms;

        string[] _strings;

        /// <summary>
        /// Pairs terms with messages by index, and terms may be shorter. For example, 3 messages
        /// and 1 term give terms[0] for message 0 and an empty term for messages 1 and 2. Extra
        /// terms beyond messages.Length are ignored.
        /// </summary>
        private void PrepareStrings()
        {
            _strings = new string[messages.Length];
            for (int index = 0; index < messages.Length; index++)
            {
                string term = index < terms.Length ? terms.stringValues[index] : string.Empty;
                _strings[index] = LocalizationHelper.TranslateOrDefault(term, messages.stringValues[index]);
            }
        }

        public override void OnEnter()
        {
            PrepareStrings();

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowFullscreenDialog(_strings, OnComplete);
        }

        private void OnComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            Finish();
        }
    }

    /// <summary>
    /// Passes sprite, scale, duration and ease straight to the GUI and finishes in the same frame.
    /// It does not wait for the panel, pause, or change input.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowFullscreenImagePanel : FsmStateAction
    {
        public Sprite sprite;
        public FsmFloat scale;
        public FsmFloat duration;
        public Ease ease;

        public override void Reset()
        {
            sprite = null;
            scale = 1.1f;
            duration = 5.0f;
            ease = Ease.InOutSine;
        }

        public override void OnEnter()
        {

            Contexts.sharedInstance.gUI.gUIBase.value.ShowFullscreenImagePanel(this.sprite, this.scale.Value,
                this.duration.Value, this.ease);
            Finish();
        }
    }

    /// <summary>
    /// Keeps an instruction on screen while its state is active, even though it finishes right
    /// away. It hides from OnEnd and OnPause, and shows again from OnResume and OnLoad.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowInstructionPanel : CQFsmStateAction
    {
        [RequiredField, UIHint(UIHint.TextArea)]
        public FsmString message;

        public FsmString term;

        public override void OnEnter()
        {
            Show();

            Finish();
        }

        public override void OnLoad()
        {
            Show();
        }

        private void Show()
        {
            // The local message shadows the field, so this.message is needed for the inline text.
            string message = LocalizationHelper.TranslateOrDefault(term.Value, this.message.Value);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowInstruction(message);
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
    }

    /// <summary>
    /// Shows an equipment item with the push, pause, callback and restore cycle, and plays the
    /// configured getItem sound.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowItemPanel : FsmStateAction
    {
        [RequiredField, ObjectType(typeof(EquipmentItemData))]
        public FsmObject itemDataObject;

        private EquipmentItemData itemData
        {
            // Uses RawValue with an as cast, so a wrong object type yields null itemData.
            get { return itemDataObject.RawValue as EquipmentItemData; }
        }

        public override void OnEnter()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowItem(itemData, OnComplete);

            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.getItem);
        }

        private void OnComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();

            Finish();
        }
    }

    /// <summary>
    /// Same string preparation and lifecycle as GUIShowFullscreenDialogPanel, but passes an
    /// optional image to ShowMessage.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowMessagePanel : FsmStateAction
    {
        public Sprite image;

        [ArrayEditor(VariableType.String, "", 0, 1, 65536), UIHint(UIHint.TextArea)]
        public FsmArray messages;
        [ArrayEditor(VariableType.String, "", 0, 0, 65536)]
        public FsmArray terms;

        string[] _strings;

        private void PrepareStrings()
        {
            _strings = new string[messages.Length];
            for (int index = 0; index < messages.Length; index++)
            {
                string term = index < terms.Length ? terms.stringValues[index] : string.Empty;
                _strings[index] = LocalizationHelper.TranslateOrDefault(term, messages.stringValues[index]);
            }
        }

        public override void OnEnter()
        {
            PrepareStrings();

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(_strings, OnComplete, image);
        }

        private void OnComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();

            Finish();
        }
    }

    /// <summary>
    /// Sets tracker visibility from showTrackers and finishes at once.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowObjectiveTracker : FsmStateAction
    {
        public FsmBool showTrackers;

        public override void OnEnter()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(this.showTrackers.Value);

            Finish();
        }
    }

    /// <summary>
    /// Asks whether to accept a quest, showing a fixed localized prompt with the quest's title and
    /// required level, then branches like GUIShowConfirmationPanel.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowQuestConfirmationPanel : FsmStateAction
    {
        [ObjectType(typeof(QuestID)), RequiredField]
        public FsmObject questIDObject;

        QuestID questID
        {
            // Null when the object is not a QuestID, and OnEnter reads questID.requiredLevel
            // without a check.
            get { return questIDObject.Value as QuestID; }
        }

        public FsmEvent yesEvent;
        public FsmEvent noEvent;


        public override void OnEnter()
        {
            string messageContent = LocalizationHelper.Translate("Script/ACCEPT_QUEST_CONFIRMATION");
            string title = LocalizationHelper.GetQuestTitle(questID);

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestConfirmation(messageContent, title, questID.requiredLevel, OnConfirmation);
        }

        private void OnConfirmation(bool yes)
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();

            if (yes)
            {
                // On yes the vibration calls run before yesEvent is sent.
                SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(0);
                SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(1);

                this.Fsm.Event(yesEvent);
            }
            else
            {
                this.Fsm.Event(noEvent);
            }

            Finish();
        }
    }

    /// <summary>
    /// Reads the quest from a QuestController on the FSM's own GameObject, which must be present,
    /// and shows its title and main-quest flag.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class GUIShowQuestTitle : FsmStateAction
    {
        [RequiredField]
        public FsmString term;

        public override void OnEnter()
        {
            QuestController controller = Fsm.GameObject.GetComponent<QuestController>();
            Contexts.sharedInstance.gUI.gUIBase.value.ShowQuestTitle(LocalizationHelper.GetQuestTitle(controller.questID), controller.questID.isMainQuest);
            Finish();
        }
    }


    [ActionCategory("CatQuest")]
    public class GUIShowUpgradePanel : FsmStateAction
    {
        public UpgradePanelType paneltype;

        public override void OnEnter()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowUpgradePanel(paneltype);
            Finish();
        }
    }

    [ActionCategory("CatQuest")]
    public class TrialShowWaveNumber : FsmStateAction
    {
        public FsmInt currentWave;
        public FsmInt numberOfWaves;

        public override void OnEnter()
        {
            // Marks the final wave by exact equality. Wave 3 of 3 gives true, wave 2 of 3 gives
            // false, and a current value past the total also gives false.
            bool isTrialFinalWave = currentWave.Value == numberOfWaves.Value;
            Contexts.sharedInstance.gUI.gUIBase.value.ShowTrialWaveNumber(currentWave.Value, isTrialFinalWave);
            Finish();
        }
    }

    /// <summary>
    /// Branches on whether the transform variable holds an object. Because Value is a
    /// UnityEngine.Object, a destroyed transform also compares equal to null and goes to noEvent.
    /// </summary>
    [ActionCategory("CatQuest")]
    public class HasTransformVariable : FsmStateAction
    {
        [RequiredField, ObjectType(typeof(Transform)), UIHint(UIHint.Variable)]
        public FsmObject transformObject;
        [RequiredField]
        public FsmEvent yesEvent;
        [RequiredField]
        public FsmEvent noEvent;

        public override void OnEnter()
        {
            bool hasTransform = transformObject.Value != null;

            if (hasTransform)
            {
                Fsm.Event(yesEvent);
            }
            else
            {
                Fsm.Event(noEvent);
            }

            Finish();
        }
    }

}
