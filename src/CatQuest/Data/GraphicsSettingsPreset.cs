/*
 * A graphics configuration asset that the Entitas attributes mark as a unique config component
 * named GraphicsSettings. The static lists feed Odin dropdowns, so the inspector limits fps to 30
 * or 60, and water and screenOverlay to 0 (Off) or 1 (On).
 */
namespace CatQuest.Data {
        using Entitas;
        using Entitas.CodeGeneration.Attributes;
        using Sirenix.OdinInspector;
        using UnityEngine;

        [System.Serializable]
        [Config]
        [Unique]
        [ComponentName("GraphicsSettings")]
        [CreateAssetMenu(fileName = "Assets/CQ2/Data/Config/NewGraphicsSettingsPreset", menuName = "CatQuest/Data/Config/Graphics")]
        public class GraphicsSettingsPreset : ScriptableObject {

                /// <summary>
                /// Static and looked up by name from ValueDropdown. The dropdown restricts
                /// inspector input only; the int fields themselves can hold any value.
                /// </summary>
                private static int[]                        FPSDropdownList         = new int[] { 30, 60 };
                private static ValueDropdownList<int>       OnOffDropdownList       = new ValueDropdownList<int>() {
                        { "Off", 0 },
                        { "On", 1 }
                };
                [ValueDropdown("FPSDropdownList")]
                public int                                  fps                     = 60;
                [ValueDropdown("OnOffDropdownList")]
                public int                                  water                   = 1;
                [ValueDropdown("OnOffDropdownList")]
                public int                                  screenOverlay           = 1;
        }
}
