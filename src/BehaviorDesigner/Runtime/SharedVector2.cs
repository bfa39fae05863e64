/*
 * Behavior Designer shared variable holding a Vector2; each implicit conversion builds a new
 * instance around the value.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector2 : SharedVariable<Vector2> 
    {
        public static implicit operator SharedVector2(Vector2 value)
        {
            return new SharedVector2 { mValue = value };
        }
    }
}
