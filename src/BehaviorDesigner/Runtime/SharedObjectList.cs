/*
 * Behavior Designer shared variable holding a list of Unity Objects; a plain list converts to it
 * implicitly, wrapping that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedObjectList : SharedVariable<List<UnityEngine.Object>>
    {
        public static implicit operator SharedObjectList(List<UnityEngine.Object> value) { return new SharedObjectList { mValue = value }; }
    }
}
