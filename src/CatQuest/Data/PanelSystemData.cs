/*
 * Tuning asset for UI panels. It holds the panel fade time, the format strings for upgrade,
 * lack-of-gold and return-to-title prompts, the passive text colour, the loading icon tween
 * settings, the saving display time, the message and dialog timings, and the dialog beep pacing.
 */
namespace CatQuest.Data {
        using UnityEngine;
        using DG.Tweening;
        using Sirenix.OdinInspector;

        [CreateAssetMenu(fileName = "Assets/CQ2/Data/UI/NewPanelSystemData", menuName = "CatQuest/Data/UI/PanelSystemData")]
        [System.Serializable]
        public class PanelSystemData : ScriptableObject {
                public float                    panelFadeTime;
                public string                   spellUpgradeConfirmationFormat;
                public string                   equipmentUpgradeConfirmationFormat;
                public string                   lackOfGoldFormat;
                public Color                    itemPassiveTextColor;
                public string                   returnToTitleConfirmationFormat;

                [BoxGroup("Loading Icon")]
                public float loadingIconExpansionDuration;
                [BoxGroup("Loading Icon")]
                public Ease loadingIconEaseType;
                [BoxGroup("Loading Icon")]
                public float loadingIconUpScale;
                [BoxGroup("Saving")]
                public float savingDisplayDuration;
                [Tooltip("Time taken for the message panel to be shown")]
                public float messagePanelShowTime           = 0.35f;
                [Tooltip("Time taken for the message panel to be hidden")]
                public float messagePanelHideTime           = 0.25f;
                [Tooltip("Time taken to display the message")]
                public float messagePanelDisplayTime        = 1f;
                [Tooltip("Time taken to display the dialog")]
                public float dialogPanelShowTime            = 0.35f;
                [Tooltip("Time taken to display the dialog")]
                public float dialogPanelHideTime            = 0.25f;
                [Tooltip("Time taken to display the dialog")]
                public float dialogPanelDisplayTime         = 1f;
                /// <summary>
                /// Two dialog beep pacing values held as floats, defaulting to 5 characters per
                /// beep and 0.09 between beeps.
                /// </summary>
                public float dialogCharsPerBeep             = 5f;
                public float dialogBeepInterval             = 0.09f;
        }
}
