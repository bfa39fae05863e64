/*
 * Behavior Designer shared variable holding a Vector4; a Vector4 converts to it implicitly.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector4 : SharedVariable<Vector4>
	{
		public static implicit operator SharedVector4(Vector4 value) { return new SharedVector4 { mValue = value }; }
	}
}
