/*
 * Empty asset type carrying no data, so instances differ only by reference.
 */
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "CatQuest/Data/Characters/Character Expression ID", fileName = "Assets/CQ2/Data/Characters/Expressions/NewCharacterExpression")]
    public sealed class CharacterExpressionID : ScriptableObject { }
}
