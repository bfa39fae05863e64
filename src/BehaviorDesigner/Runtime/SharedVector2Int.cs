/*
 * Behavior Designer shared variable holding an integer Vector2Int; each implicit conversion builds
 * a new instance around the value.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector2Int : SharedVariable<UnityEngine.Vector2Int> 
    {
        public static implicit operator SharedVector2Int(UnityEngine.Vector2Int value)
        {
            return new SharedVector2Int { mValue = value };
        }
    }
}
