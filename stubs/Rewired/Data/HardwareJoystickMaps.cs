// Stand-in for Rewired.Data.Mapping (Rewired input manager): the hardware joystick map assets
// that src references, of which it reads the hardware GUID.
using System;
using UnityEngine;

namespace Rewired.Data.Mapping
{
    public class HardwareJoystickMap : ScriptableObject
    {
        [SerializeField] Guid guid;

        public Guid Guid { get { return guid; } }
    }

    public class HardwareJoystickTemplateMap : ScriptableObject
    {
        [SerializeField] Guid guid;

        public Guid Guid { get { return guid; } }
    }
}
