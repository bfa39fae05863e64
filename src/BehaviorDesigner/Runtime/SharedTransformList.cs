/*
 * Behavior Designer shared variable holding a list of Transforms; a plain list converts to it
 * implicitly, wrapping that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedTransformList : SharedVariable<List<Transform>>
	{
		public static implicit operator SharedTransformList(List<Transform> value) { return new SharedTransformList { mValue = value }; }
	}
}
