/*
 * Database entry for a character: a display name and its term, a base portrait with a name colour,
 * and named eye and mouth sprite sets for expressions.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Characters/Character", fileName = "Assets/CQ2/Data/Characters/New Character")]
    public class CharacterData : BaseDatabaseEntry
    {
        [BoxGroup("Identity")] public string characterName;
        [BoxGroup("Identity")] public string characterNameTerm;

        [BoxGroup("Portrait")] public Sprite basePortrait;
        [BoxGroup("Portrait")] public Color nameColor;

        [System.Serializable]
        public class ExpressionSet
        {
            public string expressionName = "default";
            public Sprite eyes;
            public Sprite mouth;
        }

        /// <summary>
        /// Starts as an empty array rather than null, so a new asset lists no expressions.
        /// </summary>
        [BoxGroup("Portrait"), TableList] public ExpressionSet[] expressionFeatures = new ExpressionSet[0];
    }
}
