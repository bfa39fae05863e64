/*
 * Behavior Designer shared variable holding a Vector3; each implicit conversion builds a new
 * instance around the value.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value)
        {
            return new SharedVector3 { mValue = value };
        }
    }
}
