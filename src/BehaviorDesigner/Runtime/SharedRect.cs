/*
 * Behavior Designer shared variable holding a Rect; a Rect converts to it implicitly.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedRect : SharedVariable<Rect>
	{
		public static implicit operator SharedRect(Rect value) { return new SharedRect { mValue = value }; }
	}
}
