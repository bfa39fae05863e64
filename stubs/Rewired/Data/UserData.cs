// Stand-in for Rewired.Data.UserData (Rewired input manager): the input configuration made in the
// Rewired editor, which the Rewired Input Manager prefab holds: the actions, map categories and
// layouts, the default keyboard and mouse maps (every player loads each of them, enabled, at
// start), the joystick types it knows (hardware joystick maps) with their default maps (a player
// given a joystick loads those of its type, enabled) and the players given the keyboard and mouse
// at start. Whoever plays the editor's part
// fills it; ReInput reads it when the InputManager wakes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired.Data
{
    public sealed class UserData : ScriptableObject
    {
        public List<InputAction> actions = new List<InputAction>();
        public List<InputCategory> mapCategories = new List<InputCategory>();
        public List<InputLayout> layouts = new List<InputLayout>();
        public List<ControllerMapData> defaultMaps = new List<ControllerMapData>();
        public List<Mapping.HardwareJoystickMap> joysticks = new List<Mapping.HardwareJoystickMap>();
        public List<int> playersWithKeyboardAndMouse = new List<int>();
    }

    /// <summary>A default map: its controller type (and joystick type), category and layout, and its bindings.</summary>
    [Serializable]
    public sealed class ControllerMapData
    {
        public ControllerType controllerType;
        public Mapping.HardwareJoystickMap joystick;
        public int categoryId;
        public int layoutId;
        public List<ElementAssignment> bindings = new List<ElementAssignment>();
    }
}
