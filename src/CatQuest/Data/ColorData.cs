/*
 * Asset wrapping a single Color so several components can share one editable colour.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace CatQuest.Data
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Colors", fileName = "Assets/CQ2/Data/Colors/NewColor")]
    public class ColorData : ScriptableObject
    {
        public Color color;        
    }
}
