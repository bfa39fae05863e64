// Stand-in for Rewired's controller maps (Rewired input manager): a map binds elements of one
// controller (keys of the keyboard, buttons of the mouse, buttons and axes of a joystick) to
// actions, each on one pole. A player's maps are loaded from the input configuration's default
// maps (ReInput.Configure, and a joystick's as it is given to the player; a joystick's default
// maps are those of its type); src reads, adds, replaces and deletes their bindings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class ControllerMap
    {
        static int nextId;

        readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();
        int nextElementMapId;

        internal ControllerMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId, IEnumerable<ElementAssignment> bindings = null)
        {
            id = nextId++;
            this.controllerType = controllerType;
            this.controllerId = controllerId;
            this.categoryId = categoryId;
            this.layoutId = layoutId;
            enabled = true;
            if (bindings != null) SetBindings(bindings);
        }

        public int id { get; }
        public ControllerType controllerType { get; }
        public int controllerId { get; }
        public int categoryId { get; }
        public int layoutId { get; }
        public bool enabled { get; set; }
        public Guid hardwareGuid { get; internal set; }

        public IList<ActionElementMap> AllMaps { get { return elementMaps.AsReadOnly(); } }

        public int buttonMapCount { get { return elementMaps.FindAll(IsButton).Count; } }

        public ActionElementMap GetButtonMap(int index)
        {
            return elementMaps.FindAll(IsButton)[index];
        }

        public ActionElementMap[] GetButtonMaps()
        {
            return elementMaps.FindAll(IsButton).ToArray();
        }

        public ActionElementMap[] GetElementMaps()
        {
            return elementMaps.ToArray();
        }

        public ActionElementMap GetFirstElementMapWithAction(int actionId, bool skipDisabledMaps)
        {
            return elementMaps.Find(m => m.actionId == actionId && (m.enabled || !skipDisabledMaps));
        }

        public bool CreateElementMap(int actionId, Pole axisContribution, int elementIdentifierId, ControllerElementType elementType, AxisRange axisRange, bool invert)
        {
            Add(new ElementAssignment(elementIdentifierId, actionId, axisContribution));
            return true;
        }

        /// <summary>Binds the assignment's element (or key) to its action, in place of any binding of that element on the same pole.</summary>
        public bool ReplaceOrCreateElementMap(ElementAssignment assignment, out ActionElementMap result)
        {
            elementMaps.RemoveAll(m => m.elementIdentifierId == assignment.elementIdentifierId && m.keyCode == assignment.keyboardKey && m.axisContribution == assignment.axisContribution);
            result = Add(assignment);
            return true;
        }

        internal ActionElementMap Add(ElementAssignment assignment)
        {
            var result = new ActionElementMap(this, nextElementMapId++, assignment.actionId, assignment.axisContribution, assignment.elementIdentifierId, assignment.keyboardKey, assignment.elementType, assignment.axisRange);
            elementMaps.Add(result);
            return result;
        }

        /// <summary>The bindings as assignments, as the user data store keeps them.</summary>
        internal List<ElementAssignment> GetBindings()
        {
            return elementMaps.ConvertAll(m => m.keyCode != KeyCode.None
                ? new ElementAssignment(m.keyCode, ModifierKeyFlags.None, m.actionId, m.axisContribution)
                : new ElementAssignment(m.elementIdentifierId, m.actionId, m.axisContribution));
        }

        internal void SetBindings(IEnumerable<ElementAssignment> bindings)
        {
            elementMaps.Clear();
            foreach (ElementAssignment b in bindings) Add(b);
        }

        /// <summary>True if the binding is of the element (key or mouse button) now held on the engine's input.</summary>
        internal static bool IsHeld(ActionElementMap m)
        {
            return m.keyCode != KeyCode.None ? Input.GetKey(m.keyCode) : m.controllerMap.controllerType == ControllerType.Mouse && Input.GetMouseButton(m.elementIdentifierId);
        }

        public bool DeleteElementMap(int elementMapId)
        {
            return elementMaps.RemoveAll(m => m.id == elementMapId) > 0;
        }

        static bool IsButton(ActionElementMap m)
        {
            return m.elementType == ControllerElementType.Button;
        }
    }

    public class ControllerMapWithAxes : ControllerMap
    {
        internal ControllerMapWithAxes(ControllerType controllerType, int controllerId, int categoryId, int layoutId, IEnumerable<ElementAssignment> bindings)
            : base(controllerType, controllerId, categoryId, layoutId, bindings) { }

        /// <summary>The first binding of the action to an axis.</summary>
        public ActionElementMap GetFirstAxisMapWithAction(int actionId, bool skipDisabledMaps)
        {
            foreach (ActionElementMap m in AllMaps)
            {
                if (m.actionId == actionId && m.elementType != ControllerElementType.Button && (m.enabled || !skipDisabledMaps)) return m;
            }
            return null;
        }
    }

    /// <summary>A map of a joystick type (its hardware joystick map, which names the elements).</summary>
    public sealed class JoystickMap : ControllerMapWithAxes
    {
        internal JoystickMap(int controllerId, int categoryId, int layoutId, Data.Mapping.HardwareJoystickMap hardware, IEnumerable<ElementAssignment> bindings)
            : base(ControllerType.Joystick, controllerId, categoryId, layoutId, bindings)
        {
            this.hardware = hardware;
            if (hardware != null) hardwareGuid = hardware.Guid;
        }

        internal Data.Mapping.HardwareJoystickMap hardware { get; }
    }

    /// <summary>One binding: an element of the map's controller (or a key) to an action on one pole.</summary>
    public sealed class ActionElementMap
    {
        internal ActionElementMap(ControllerMap controllerMap, int id, int actionId, Pole axisContribution, int elementIdentifierId, KeyCode keyCode, ControllerElementType elementType, AxisRange axisRange)
        {
            this.controllerMap = controllerMap;
            this.id = id;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.elementIdentifierId = elementIdentifierId;
            this.keyCode = keyCode;
            this.elementType = elementType;
            this.axisRange = axisRange;
            enabled = true;
        }

        public ControllerMap controllerMap { get; }
        public int id { get; }
        public int actionId { get; }
        public Pole axisContribution { get; }
        public int elementIdentifierId { get; }
        public KeyCode keyCode { get; }
        public ControllerElementType elementType { get; }
        public AxisRange axisRange { get; }
        public bool enabled { get; set; }

        /// <summary>The action's name for the side this binding drives (such as "Move Left"), else the action's.</summary>
        public string actionDescriptiveName
        {
            get
            {
                InputAction action = ReInput.mapping.GetAction(actionId);
                if (action == null) return string.Empty;
                string side = axisContribution == Pole.Positive ? action.positiveDescriptiveName : action.negativeDescriptiveName;
                return string.IsNullOrEmpty(side) ? action.descriptiveName : side;
            }
        }

        /// <summary>A key is named by its key code, a mouse button by the mouse's element names, a joystick's element as its type names it.</summary>
        public string elementIdentifierName
        {
            get
            {
                Data.Mapping.HardwareElement element = (controllerMap as JoystickMap)?.hardware?.elements.Find(e => e.id == elementIdentifierId);
                return element != null ? element.name : ElementName(controllerMap.controllerType, keyCode, elementIdentifierId);
            }
        }

        internal static string ElementName(ControllerType controllerType, KeyCode keyCode, int elementIdentifierId)
        {
            if (keyCode != KeyCode.None) return keyCode.ToString();
            if (controllerType != ControllerType.Mouse || elementIdentifierId < 0) return string.Empty;
            return elementIdentifierId == 0 ? "Left Mouse Button" : elementIdentifierId == 1 ? "Right Mouse Button" : "Mouse Button " + (elementIdentifierId + 1);
        }
    }

    /// <summary>What to bind: a key (with modifiers) or an element id (a mouse button's index, a joystick's button or axis), to an action on one pole.</summary>
    public struct ElementAssignment
    {
        public ElementAssignment(KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution)
        {
            this.keyboardKey = keyboardKey;
            this.modifierKeyFlags = modifierKeyFlags;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            elementIdentifierId = -1;
            elementType = ControllerElementType.Button;
            axisRange = AxisRange.Positive;
        }

        public ElementAssignment(int elementIdentifierId, int actionId, Pole axisContribution)
            : this(ControllerElementType.Button, elementIdentifierId, AxisRange.Positive, actionId, axisContribution) { }

        /// <summary>A joystick's element: a button, or an axis over the range (Full: the axis's value drives the action).</summary>
        public ElementAssignment(ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange, int actionId, Pole axisContribution)
        {
            keyboardKey = KeyCode.None;
            modifierKeyFlags = ModifierKeyFlags.None;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.elementIdentifierId = elementIdentifierId;
            this.elementType = elementType;
            this.axisRange = axisRange;
        }

        public ControllerElementType elementType { get; }
        public AxisRange axisRange { get; }

        public KeyCode keyboardKey { get; }
        public ModifierKeyFlags modifierKeyFlags { get; }
        public int actionId { get; }
        public Pole axisContribution { get; }
        public int elementIdentifierId { get; }
    }

    /// <summary>A binding the input mapper proposes, as a conflict report shows it.</summary>
    public sealed class ElementAssignmentInfo
    {
        internal ElementAssignmentInfo(KeyCode keyCode, InputAction action, Pole axisContribution, string elementDisplayName)
        {
            this.keyCode = keyCode;
            this.action = action;
            this.axisContribution = axisContribution;
            this.elementDisplayName = elementDisplayName;
        }

        public KeyCode keyCode { get; }
        public InputAction action { get; }
        public Pole axisContribution { get; }
        public string elementDisplayName { get; }
    }
}
