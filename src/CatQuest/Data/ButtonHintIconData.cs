/*
 * An asset made in the editor that keeps one button-hint sprite per input platform, each shown as
 * a large preview in the Odin inspector. GetHint is how callers read a sprite from it.
 */
namespace CatQuest.Data {
        using UnityEngine;
        using Sirenix.OdinInspector;
        using System;

        [CreateAssetMenu(fileName = "Assets/CQ2/Data/UI/NewButtonHintIconData", menuName = "CatQuest/Data/UI/ButtonHintIconData")]
        [System.Serializable]
        public class ButtonHintIconData : ScriptableObject {

                
                [UnityEngine.SerializeField]
                [InlineEditor(InlineEditorModes.LargePreview)]
                Sprite                  ps4Hint;
                [UnityEngine.SerializeField]
                [InlineEditor(InlineEditorModes.LargePreview)]
                Sprite                  pcHint;
                [UnityEngine.SerializeField]
                [InlineEditor(InlineEditorModes.LargePreview)]
                Sprite                  mobileHint;
                /// <summary>
                /// Returns the pcHint sprite as assigned on the asset, or null if that field was
                /// left unassigned.
                /// </summary>
                public Sprite GetHint() {
                        return pcHint;
                }

        }
}
