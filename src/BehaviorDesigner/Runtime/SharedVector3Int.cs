/*
 * Behavior Designer shared variable holding an integer Vector3Int; each implicit conversion builds
 * a new instance around the value.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector3Int : SharedVariable<UnityEngine.Vector3Int>
    {
        public static implicit operator SharedVector3Int(UnityEngine.Vector3Int value)
        {
            return new SharedVector3Int { mValue = value };
        }
    }
}
