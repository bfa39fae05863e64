// Stand-in for Rewired.Data.Mapping (Rewired input manager): the hardware joystick map assets
// that src references, of which it reads the hardware GUID. A map names the elements of its
// joystick type (the ids and names of its buttons and axes), as the Rewired editor defines them;
// whoever plays the editor's part fills it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired.Data.Mapping
{
    public class HardwareJoystickMap : ScriptableObject
    {
        public Guid guid;
        public List<HardwareElement> elements = new List<HardwareElement>();

        public Guid Guid { get { return guid; } }
    }

    /// <summary>One element of a joystick type: its id, name, and whether it is a button or an axis.</summary>
    [Serializable]
    public sealed class HardwareElement
    {
        public int id;
        public string name;
        public ControllerElementType type;
    }

    public class HardwareJoystickTemplateMap : ScriptableObject
    {
        [SerializeField] Guid guid;

        public Guid Guid { get { return guid; } }
    }
}
