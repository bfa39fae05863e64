/*
 * Pairs each passive ability type with a description and a localization term, as a list edited in
 * the inspector.
 */
namespace CatQuest.Data {
        using System.Collections.Generic;
        using Sirenix.OdinInspector;
        using UnityEngine;

        [CreateAssetMenu(fileName = "Assets/CQ2/Data/UI/NewPassiveTextData", menuName = "CatQuest/Data/UI/PassiveTextData")]
        [System.Serializable]
        public class PassiveTextData : ScriptableObject {
                [System.Serializable]
                public class PassiveTypeDescriptionTuple {
                        /// <summary>
                        /// Read-only, so the type of a row cannot be changed in the inspector.
                        /// </summary>
                        [ReadOnly]
                        public PassiveType              type;
                        public string                   description;
                        public string                   descriptionTerm;
                }

                /// <summary>
                /// The add button is hidden, so rows cannot be added from the list drawer; Odin
                /// calls DrawTitleBarGUI, found by name, to draw its title bar.
                /// </summary>
                [ListDrawerSettings(HideAddButton = true, OnTitleBarGUI="DrawTitleBarGUI")]
                public List<PassiveTypeDescriptionTuple>        descriptionList         = new List<PassiveTypeDescriptionTuple>();
        }
}
