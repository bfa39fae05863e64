/*
 * Behavior Designer shared variable holding a Unity Object; converting a raw Object needs an
 * explicit cast.
 */
using System;
using UnityEngine;
namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedObject : SharedVariable<UnityEngine.Object>
    {
        public static explicit operator SharedObject(UnityEngine.Object value) { return new SharedObject { mValue = value }; }
    }
}
