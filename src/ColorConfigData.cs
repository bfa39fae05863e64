/*
 * Config asset holding one colour per damage element: physical, fire, ice, lightning, arcane and
 * royal, grouped in a nested serializable class.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName = "CatQuest/Data/Config/Color", fileName = "Assets/CQ2/Data/Config/NewColorConfig")]
public class ColorConfigData : ScriptableObject
{
    [System.Serializable]
    public class DamageElementColors
    {
        public Color physical;
        public Color fire;
        public Color ice;
        public Color lightning;
        public Color arcane;
        public Color royal;
    }

    public DamageElementColors damageElementColors;
}
