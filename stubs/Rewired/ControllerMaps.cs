// Stand-in for Rewired's controller maps (Rewired input manager): a map binds elements of one
// controller to actions. The maps here hold only the bindings src adds to them; with no input
// configuration there are no action names or element names to look up.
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

        internal ControllerMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
        {
            id = nextId++;
            this.controllerType = controllerType;
            this.controllerId = controllerId;
            this.categoryId = categoryId;
            this.layoutId = layoutId;
            enabled = true;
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
            elementMaps.Add(new ActionElementMap(this, nextElementMapId++, actionId, axisContribution, elementIdentifierId, KeyCode.None, elementType, axisRange));
            return true;
        }

        /// <summary>Binds the assignment's element (or key) to its action, in place of any binding of that element on the same pole.</summary>
        public bool ReplaceOrCreateElementMap(ElementAssignment assignment, out ActionElementMap result)
        {
            elementMaps.RemoveAll(m => m.elementIdentifierId == assignment.elementIdentifierId && m.keyCode == assignment.keyboardKey && m.axisContribution == assignment.axisContribution);
            result = new ActionElementMap(this, nextElementMapId++, assignment.actionId, assignment.axisContribution, assignment.elementIdentifierId, assignment.keyboardKey, ControllerElementType.Button, AxisRange.Positive);
            elementMaps.Add(result);
            return true;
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
        internal ControllerMapWithAxes(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
            : base(controllerType, controllerId, categoryId, layoutId) { }

        /// <summary>The first axis binding of the action; the maps here bind buttons only.</summary>
        public ActionElementMap GetFirstAxisMapWithAction(int actionId, bool skipDisabledMaps)
        {
            foreach (ActionElementMap m in AllMaps)
            {
                if (m.actionId == actionId && m.elementType != ControllerElementType.Button && (m.enabled || !skipDisabledMaps)) return m;
            }
            return null;
        }
    }

    public sealed class JoystickMap : ControllerMapWithAxes
    {
        internal JoystickMap(int controllerId, int categoryId, int layoutId)
            : base(ControllerType.Joystick, controllerId, categoryId, layoutId) { }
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

        public string actionDescriptiveName
        {
            get
            {
                InputAction action = ReInput.mapping.GetAction(actionId);
                return action != null ? action.descriptiveName : string.Empty;
            }
        }

        /// <summary>The element's name comes from the hardware definitions, which are absent; a key is named by its key code.</summary>
        public string elementIdentifierName
        {
            get { return keyCode != KeyCode.None ? keyCode.ToString() : string.Empty; }
        }
    }

    /// <summary>What to bind: a key (with modifiers) or an element id, to an action on one pole.</summary>
    public struct ElementAssignment
    {
        public ElementAssignment(KeyCode keyboardKey, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution)
        {
            this.keyboardKey = keyboardKey;
            this.modifierKeyFlags = modifierKeyFlags;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            elementIdentifierId = -1;
        }

        public ElementAssignment(int elementIdentifierId, int actionId, Pole axisContribution)
        {
            keyboardKey = KeyCode.None;
            modifierKeyFlags = ModifierKeyFlags.None;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.elementIdentifierId = elementIdentifierId;
        }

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
